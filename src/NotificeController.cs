/*
 * Displays a short localized message chosen by the type number and removes itself after a fixed
 * time. Start picks the Vietnamese or English table from the system language, writes the text and
 * schedules the object's destruction. OnDestroy then takes the object out of GameManager.ListNoti.
 */
using UnityEngine;

/// <summary>
/// The notice prefab: shows the text of its type, then goes away and leaves GameManager.ListNoti.
/// </summary>
public class NotificeController : MonoBehaviour
{
    public int type;
    public tk2dTextMesh textMesh;

    /// <summary>
    /// Indexed by type, so a type outside 0 to 14 throws in Start. textsVN must keep the same
    /// order, for example type 0 is the bag-full notice that NotificeFullItem raises.
    /// </summary>
    static string[] texts = new string[]
    {
        "Your bag is full",
        "Gems set successfully",
        "No connection, please try again",
        "This code has already been used",
        "Invalid code",
        "Please enter a code",
        "Name must be 4 to 12 characters",
        "Please enter a name",
        "No battles left",
        "Reach level 15 to play PvP",
        "Gems must be the same type and level",
        "This gem is at max level",
        "Not enough gems",
        "Name can't contain symbols",
        "You still have battles left"
    };

    static string[] textsVN = new string[]
    {
        "Túi đồ đã đầy",
        "Khảm ngọc thành công",
        "Không có kết nối, vui lòng thử lại",
        "Mã này đã được sử dụng",
        "Mã không hợp lệ",
        "Vui lòng nhập mã",
        "Tên phải có từ 4 đến 12 ký tự",
        "Vui lòng nhập tên",
        "Đã hết lượt đấu",
        "Đạt cấp 15 để chơi PvP",
        "Ngọc phải cùng loại và cùng cấp",
        "Ngọc đã đạt cấp tối đa",
        "Không đủ kim cương",
        "Tên không được chứa ký tự đặc biệt",
        "Bạn vẫn còn lượt đấu"
    };

    void Start()
    {
        // Only a Vietnamese system language selects textsVN; every other language falls back to
        // English.
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            textMesh.text = textsVN[type];
        }
        else
        {
            textMesh.text = texts[type];
        }
        textMesh.Commit();
        // The delayed destroy also runs OnDestroy, which is the only place the object leaves
        // ListNoti.
        Destroy(gameObject, 1.5f);
    }

    void OnDestroy()
    {
        GameManager.ListNoti.Remove(gameObject);
    }
}
