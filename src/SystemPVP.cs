/*
 * Opens the PVP menu and registers the player with the PVP server. Start shows localized mode
 * descriptions and a loading overlay, then GetMyRank asks the server for the player's record. An
 * unknown player gets a name dialog, and a known one has rank, country, battle count, name and
 * block flag copied into GameManager. Send runs the registration: geolocation lookup, upload of
 * equipped items, then the user insert, in that order. Most network failures remove the overlay,
 * show notice type 2 and destroy this panel, and destroying the panel also ends its running
 * coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
public class SystemPVP : MonoBehaviour
{
    public GameObject board;
    ItemController itemAll;
    public int _power;
    string MytimeZone;
    string Mycountry;

    public tk2dTextMesh textmeshPVP;
    public tk2dTextMesh textmeshArena;
    List<ItemController> lists = new List<ItemController>();
    GameObject Loading;
    void Start()
    {
        // Descriptions are in Vietnamese when the device language is Vietnamese and in English
        // otherwise.
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            textmeshPVP.text = "Người chơi sẽ chiến đấu với người chơi khác trong chế độ chơi 1v1 để đạt thứ hạng cao nhất.";
            textmeshArena.text = "Người chơi sẽ chiến đấu với các người chơi khác trong cùng một trận đấu tối đa 10 người. Những người chơi sẽ khởi đầu trận đấu mà không có trang bị.";
        }
        else
        {
            textmeshPVP.text = "Player fights against other players to get the highest rank in an Individual match (1v1).";
            textmeshArena.text = "Player fights against other players in a match. The maximum duration of a match is 10 minutes and players start with no equipment.";
        }
        textmeshPVP.Commit();
        textmeshArena.Commit();
        // The overlay stays until GetMyRank finishes, either way.
        Loading = (GameObject)Instantiate(Resources.Load("UI/LoadingPVP"), new Vector3(0, 0, -2), Quaternion.identity); 
        board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        board.transform.DOScale(1.0f, 0.5f).SetEase(Ease.Linear);
        StartCoroutine(GetMyRank(GameManager.userID));
        
    }

    void OnclickClose()
    {
        AudioController.Instance.SoundbuttonAll();
        Destroy(gameObject);
    }
    void OnclickPVP()
    {
        // Blocks entry when the local gem total is 69999 or higher, or when the server reported
        // isBlock 1. The panel is destroyed either way.
        if((int)GameManager.totalGem >= 69999 || GameManager.isBlock == 1)
        {
            if (Application.systemLanguage == SystemLanguage.Vietnamese)
            {
                MobileNativeMessage alert = new MobileNativeMessage("Phát hiện gian lận", "Phát hiện nghi vấn sử dụng hack hoặc sử dụng dữ liệu bản mod. Bạn bị cấm khỏi chế độ PVP !!!");

            }
            else
            {
                MobileNativeMessage alert = new MobileNativeMessage("Fake Data!", "We detect you use mod data or hack version! You have been blocked in the PVP mode !!");
            }
        }
        else
        {
            Object.Instantiate(Resources.Load("UI/PVP"), Vector3.zero, Quaternion.identity);
        }
        AudioController.Instance.SoundbuttonAll();
        Destroy(gameObject);
    }
    /// <summary>
    /// Starts the registration sequence, which brings up its own loading overlay.
    /// </summary>
    public void Send(string UserID)
    {
        StartCoroutine(SendmyRank(UserID));
    }
    void OnclickArena()
    {
        AudioController.Instance.SoundbuttonAll();
        SceneManager.LoadScene("GameArena");
        Destroy(gameObject);
    }
    IEnumerator GetMyRank(string userID)
    {
        string uploadUrl = "http://zenrovia.net/PvPBattle.php?getRank=1&userID="+userID;
        WWW w = new WWW(uploadUrl);
        yield return w;
        if (w.error != null)
        {
            if (Loading != null)
            {
                Destroy(Loading);
            }
            Notifice(2);
            Destroy(gameObject);
        }
        else
        {

            // The reply is '#'-separated: rank, country, battle count, name, block flag. A reply
            // of "0" means the server has no record for this user.
            string[] dataCut = w.text.Split('#');
            if (w.text == "0")
            {
              
                if (Loading != null)
                {
                    Destroy(Loading);
                }
                GameObject nameDialog = Instantiate(Resources.Load("UI/NamePVP") , Vector3.zero, Quaternion.identity) as GameObject;
                // The dialog is handed this panel's GameObject.
                nameDialog.GetComponent<EnterNamePVP>().gameObj = gameObject;
            }
            else
            {
                GameManager.MyRanking = int.Parse(dataCut[0]);
                GameManager.MyCountry = dataCut[1];
                GameManager.numberBattlePVP = int.Parse(dataCut[2]);
                GameManager.Myname = dataCut[3];
                GameManager.isBlock = int.Parse(dataCut[4]);
                // A lower number is a better rank, so only a smaller value replaces RankHighest.
                // The best rank is also written to MaxClip[9].
                if(GameManager.RankHighest > GameManager.MyRanking)
                {
                    GameManager.RankHighest = GameManager.MyRanking;

                }
                GameManager.MaxClip[9] = GameManager.RankHighest;
                if (Loading != null)
                {
                    Destroy(Loading);
                }
            }
        }
    }
    IEnumerator SendmyRank(string userID)
    {
        Loading = (GameObject)Instantiate(Resources.Load("UI/LoadingPVP"), new Vector3(0, 0, -2), Quaternion.identity);
        
        // Only equipped items (isUse 1) are collected into the lists field for upload.
        for (int i = 0; i < DataController.ItemBags.Count; i++)
        {
            if (DataController.ItemBags[i].isUse == 1)
            {

                lists.Add(DataController.ItemBags[i]);
            }
        }
        // GetLocalTime must finish first, because InsertNewUser reads Mycountry and MytimeZone,
        // which it sets.
        yield return StartCoroutine(GetLocalTime());
        yield return StartCoroutine(UploadItemData(lists, "items", userID.ToString()));

        int isBlock = 0;
        // The block flag sent to the server uses the same gem threshold as OnclickPVP.
        if ((int)GameManager.totalGem >= 69999)
        {
            isBlock = 1;
        } else
        {
            isBlock = 0;
        }
        yield return StartCoroutine(InsertNewUser(userID, GameManager.Myname, _power, (int)GameManager.lvPlayer, Mycountry.ToLower(), MytimeZone, isBlock));
        if (Loading != null)
        {
            Destroy(Loading);
        }
    }
    public IEnumerator UploadItemData(List<ItemController> _itemBag, string tag, string myFile)
    {
        string myURL = "http://zenrovia.net/ES2PVP.php";
        // The user ID is the remote file name. The tag names the entry the item list is stored
        // under.
        myURL += "?webfilename=" + myFile + "&webusername=YOUR_WEB_USERNAME&webpassword=YOUR_WEB_PASSWORD";
        ES2Web web = new ES2Web(myURL + "&tag=" + tag);

        yield return StartCoroutine(web.Upload(_itemBag));
        if (web.isError)
        {
            if(Loading != null)
            {
                Destroy(Loading);
            }
            Notifice(2);
            Destroy(gameObject);
        }
    }
    IEnumerator InsertNewUser(string userId, string nameL, int powerL, int levelL, string countryL, string timeZoneL, int isBlock)
    {
        WWWForm form = new WWWForm();
        // The empty insertNewUser field flags the request type. The other fields carry the player
        // record.
        form.AddField("insertNewUser", "");
        form.AddField("userID", userId);
        form.AddField("userName", nameL);
        form.AddField("power", powerL);
        form.AddField("level", levelL);
        form.AddField("country", countryL);
        form.AddField("timeZone", timeZoneL);
        form.AddField("isBlock", isBlock);
        string uploadUrl = "http://zenrovia.net/PvPBattle.php";
        WWW w = new WWW(uploadUrl, form);
        yield return w;
        if (w.error != null)
        {
            Debug.Log(w.error);
            Notifice(2);
            if (Loading != null)
            {
                Destroy(Loading);
            }
            Destroy(gameObject);
        }
        else
        {
            Debug.Log(w.text + userId);
            // The reply is parsed as an integer. 0 means the insert failed and shows a notice; any
            // other value becomes the player's rank.
            if (int.Parse(w.text) == 0)
            {
                Notifice(2);
            }
            else
            {
                GameManager.MyRanking = int.Parse(w.text);
            }
        }

    }
    /// <summary>
    /// Spawns the notice prefab slightly above center. Every network failure in this file passes
    /// type 2.
    /// </summary>
    void Notifice(int typeNoti)
    {
        GameObject notice = (GameObject)Instantiate(Resources.Load("UI/Notifice"), new Vector3(0, 1, -2), Quaternion.identity);
        notice.GetComponent<NotificeController>().type = typeNoti;
    }
    IEnumerator GetLocalTime()
    {
        // An IP geolocation JSON endpoint supplies the timezone and the country code.
        string uploadUrl = "http://ip-api.com/json";
        WWW w = new WWW(uploadUrl);
        yield return w;
        if (w.error != null)
        {
            Notifice(2);
            if (Loading != null)
            {
                Destroy(Loading);
            }
            Destroy(gameObject);
        }
        else
        {
            JSONNode jsonText = JSON.Parse(w.text);
            // An empty timezone is replaced by "2". The country code is stored both locally and in
            // GameManager.
            if (jsonText["timezone"] == string.Empty)
            {
                MytimeZone = "2";
            }
            else
            {
                MytimeZone = jsonText["timezone"];
            }
            Mycountry = jsonText["countryCode"];
            GameManager.MyCountry = Mycountry;
        }
    }
}
