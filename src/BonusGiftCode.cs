using UnityEngine;

/// <summary>
/// The popup of an accepted gift code. Giftcode sets typeOfBonus (the code's index) after
/// Instantiate, so Start shows what Giftcode.ReceiveBonus gives for it.
/// </summary>
public class BonusGiftCode : MonoBehaviour {

    public int typeOfBonus;
    public tk2dTextMesh textMeshBonus;
    private string[] textBonus = {
        "50000 Coins", "100 Gems", "Purple weapon", "Purple wings", "8 Jewels", "Purple weapon",
        "Purple weapon", "Purple wings", "Pet", "500 Gems", "200000 Coins", "1000 Gems", "2000 Gems",
        "4000 Gems", "800000 Coins", "Purple weapon", "Purple weapon", "Purple weapon", "Purple wings",
        "Purple wings", "VIP, 4 Jewels, Purple wings, 50000 Coins, 100 Gems", "Purple set", "Purple set",
        "Purple set", "Purple set", "Purple set", "Purple set", "Purple set", "Purple set"
    };

    void Start()
    {
        textMeshBonus.text = "You received: " + textBonus[typeOfBonus];
        textMeshBonus.Commit();
    }

    void OnclickClose()
    {
        AudioController.Instance.SoundbuttonAll();
        Destroy(gameObject);
    }
}
