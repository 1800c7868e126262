/*
 * Shows one owned item in the upgrade and craft list. SetData fetches the item record by id from
 * DataController, copies its values into fields and redraws the icon, border, background, rarity
 * effect and "+N" badge through SetImage. Start caches the objects tagged "BoxItem" and "Shop".
 * OnclickItem hands this icon and its ItemID to the SystemUpgradeController, opens the jewel box
 * when the upgrade tab id is 1, and advances the shop tutorial at one step.
 */
using UnityEngine;

public class ItemUpgradeAndCraft : MonoBehaviour {

    public int ItemID;
    public int levelID;
    public int typeOfItem;
    public int PosInList;
    public int colorItem;
    public int typeOfWp;
    public int coinUpgrade;
    private int levelUpgrade;
    public tk2dSprite spriteItem;
    public tk2dSprite spriteLight;
    public tk2dSprite spriteBorderBox;
    public tk2dSprite spriteBgBox;
    public tk2dSprite spriteBG_Upgrade;
    public GameObject Bg_Upgrade;
    /// <summary>
    /// Badge sprite names indexed by colorItem, so the badge supports colours 0 to 4 only.
    /// </summary>
    private string[] colorBg_Upgrade =
    {
        "white","green","blue","yellow","purple"
    };
    private ItemController Items;
    public tk2dTextMesh textMeshLevelUpgrade;
    private GameObject systemUpgrade;
    public GameObject EffPurple;
    public GameObject EffYellow;
    private GameObject ShopCon;
	// Use this for initialization
	void Start () {
        systemUpgrade = GameObject.FindGameObjectWithTag("BoxItem");
        ShopCon = GameObject.FindGameObjectWithTag("Shop");
    }

    public void SetData(int id)
    {       
        Items = DataController.GetListItemByID(id);
        ItemID = Items.ItemID;
        levelID = Items.levelID;
        typeOfItem = Items.typeOfItem;
        colorItem = Items.Information.color;
        PosInList = Items.posList;
        typeOfWp = Items.typesOfWeapon;
        coinUpgrade = Items.Information.priceUpgrade;
        levelUpgrade = Items.Information.levelUpgrade;
        SetImage();
    }

    public void OnclickItem()
    {
        AudioController.Instance.SoundbuttonAll();

        // Both calls use the component on the object cached in Start, so an object tagged
        // "BoxItem" must exist before the first click.
        systemUpgrade.GetComponent<SystemUpgradeController>().IconItem = gameObject;
        systemUpgrade.GetComponent<SystemUpgradeController>().InstanceItem(ItemID);
        if (GameManager.IdtabUpgrade == 1)
        {
            systemUpgrade.GetComponent<SystemUpgradeController>().SetBoxJewel();
        }

        // Only when both tutorial flags equal 2 does the shop tutorial move on to step 4.
        if(GameManager.Tutorial == 2 & GameManager.TutorialNoSave ==2)
        {
            ShopCon.GetComponent<ShopController>().Movetutorial(4);
        }
    }

    public void SetImage()
    {
        // Colours 3 and 4 switch on their extra effect; nothing here switches it off, so an icon
        // reused with a lower colour keeps the effect shown.
        if(colorItem == 3)
        {
            EffYellow.SetActive(true);
        }else if(colorItem ==4)
        {
            EffPurple.SetActive(true);
        }
        switch (typeOfItem)
        {
            case 0:
                // Weapons are indexed by level and then by typeOfWp, while the other types need
                // only levelID.
                spriteItem.SetSprite(GameManager.nameWeapon[levelID][typeOfWp]);
                spriteLight.SetSprite(GameManager.nameWeapon[levelID][typeOfWp]);
                break;
            case 1:
                spriteItem.SetSprite(GameManager.namespriteHead[levelID]);
                spriteLight.SetSprite(GameManager.namespriteHead[levelID]);
                break;
            case 2:
                spriteItem.SetSprite(GameManager.namespriteArmor[levelID]);
                spriteLight.SetSprite(GameManager.namespriteArmor[levelID]);
                break;
            case 3:
                spriteItem.SetSprite(GameManager.namespriteGlove[levelID]);
                spriteLight.SetSprite(GameManager.namespriteGlove[levelID]);
                break;
            case 4:
                spriteItem.SetSprite(GameManager.namespriteLeg[levelID]);
                spriteLight.SetSprite(GameManager.namespriteLeg[levelID]);
                break;
            case 5:
                spriteItem.SetSprite(GameManager.namespriteWing[levelID]);
                spriteLight.SetSprite(GameManager.namespriteWing[levelID]);
                break;
        }

        spriteLight.color = GameManager.colorLight[colorItem];
        spriteBorderBox.SetSprite(GameManager.nameBorderBox[colorItem]);
        spriteBgBox.SetSprite(GameManager.nameBgBox[colorItem]);

        // The badge appears only for upgraded items: for example, levelUpgrade 3 with colorItem 2
        // shows the "blue" badge and the text "+3", because adding the char '+' to a string
        // concatenates. Like the effects, the badge is never hidden here.
        if(levelUpgrade>0)
        {
            Bg_Upgrade.SetActive(true);
            spriteBG_Upgrade.SetSprite(colorBg_Upgrade[colorItem]);
            textMeshLevelUpgrade.text = '+' + levelUpgrade.ToString();
            // Commit applies the changed text to the tk2d mesh.
            textMeshLevelUpgrade.Commit();
        }
    }
}
