/*
 * Fills an item details dialog from an item record and carries out the equip, unequip and sell
 * actions for it. GetInfo loads a bag item by ID into the fields and turns on the jewel,
 * sell-price and special panels. It then refreshes the sprites, stat texts, jewel slots, set or
 * skill rows, set-bonus colours, special bonus line and the count of unworn bag items.
 * GetInfoItemShop loads a shop template and refreshes only the sprites, stats and set or skill
 * rows. The action handlers edit the shared DataController and GameManager lists and pass the icon
 * work to systemBag, and each completed action ends in OnTap.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
public class DialogInfomationItem : MonoBehaviour
{  
    /// <summary>
    /// Chooses the buttons in SetText: 0 shows the sell price with BtnItemNotUse, 1 shows the price
    /// with BtnItemUse, and 2 hides both buttons and leaves the price text as it was.
    /// </summary>
    public int typeofTable=0;
    public int ItemID = 0;
    public int levelID = 0;
    public int typeOfItem = 0;
    /// <summary>
    /// Colour index from 0 to 4. It indexes colorBg_Upgrade and the GameManager colour, border and
    /// background tables. Values 3 and 4 also switch on the yellow or purple effect, unlock all
    /// skills and make selling ask for confirmation.
    /// </summary>
    public int colorItem = 0;
    public float hp = 0;
    public int attack = 0;
    public int armor = 0;
    public float crit = 0;
    public int priceSell = 0;
    public int levelWear = 0;
    private string itemName = string.Empty;
    public int levelUpgrade = 0;
    public int typeOfWp = 0;

    /// <summary>
    /// Slot contents; 0 means the slot is empty, and SetJewel then hides that slot's text.
    /// </summary>
    private int jewel1 =0;
    private int jewel2 =0;
    private int jewel3 =0;

    /// <summary>
    /// Index into SpecialName and SpecialNameVN, with numberPercent as the percentage printed
    /// beside it by CheckTextSpecial.
    /// </summary>
    private int numeberSpecial;
    private int numberPercent;

    /// <summary>
    /// Jewel types from 0 to 3 that index nameBorder, IncreaseL, IncreaseLVN and
    /// GameManager.nameJewel; the Increasejewel values are the percentages printed beside them.
    /// </summary>
    private int typejewel1 =0;
    private int typejewel2 =0;
    private int typejewel3 =0;
    private int Increasejewel1 =0;
    private int Increasejewel2 =0;
    private int Increasejewel3 =0;
    public GameObject[] boxJewels;
    public GameObject[] Boxskill;
    public GameObject[] LockSKill;

    public  tk2dSprite spriteItem = null;
    public  tk2dSprite spriteLight = null;
    public  tk2dSprite spriteBorderBox = null;
    public  tk2dSprite spriteBgBox = null;

    /// <summary>
    /// Record loaded by GetInfo or GetInfoItemShop; OnclickOK removes this same object from
    /// DataController.ItemBags when selling.
    /// </summary>
    private ItemController Items = null;
    public  SystemBagController systemBag;
    public  GameObject  IconItem;

    /// <summary>
    /// Position of the shown item in DataController.ItemBags. OnclickEquip marks the entry at this
    /// index as worn, so it has to match the item passed to GetInfo.
    /// </summary>
    public int numberinList=0;
    /// <summary>
    /// Filled by OnclickEquip from GameManager.indexItem and IndexType with the piece already worn
    /// in the same slot, then passed to InstanceItemClose.
    /// </summary>
    private int IDinUse =0;
    private int typeInUse =0;

    public tk2dTextMesh[] textMeshInfo = null;
    public tk2dTextMesh[] textMeshSet = null;
    public tk2dTextMesh[] textMeshJewel = null;
    public GameObject[] JewelText;
    /// <summary>
    /// Upgrade badge sprite names indexed by colorItem, so colorItem must stay within 0 to 4
    /// whenever levelUpgrade is above 0.
    /// </summary>
    private string[] colorBg_Upgrade = new string[]{
        "white",
        "green",
        "blue",
        "yellow",
        "purple"
    };
    private int countSet = 0;

    /// <summary>
    /// Jewel slot frame sprites indexed by jewel type.
    /// </summary>
    private string[] nameBorder = new string[]{
        "HpBo",
        "AtkBo",
        "DefBo",
        "CritBo"
    };

    /// <summary>
    /// Jewel bonus labels indexed by jewel type, with the same order in the English and Vietnamese
    /// tables. This order differs from SpecialName, where Crit comes before Armor.
    /// </summary>
    private string[] IncreaseL = new string[]{
        "Health",
        "Damage",
        "Armor",
        "Crit"
    };

    private string[] IncreaseLVN = new string[]{
        "Máu",
        "Sát thương",
        "Giáp",
        "Chí mạng"
    };

    /// <summary>
    /// Special bonus labels indexed by numeberSpecial, with entries 0 to 7.
    /// </summary>
    private string[] SpecialName = new string[]{         
       "Health",
       "Damage",
       "Crit",       
       "Armor",
       "Return damage",
       "Coin drop",
       "EXP",
       "Lifesteal"
    };

     private string[] SpecialNameVN = new string[]{         
       "Máu",
       "Sát thương",
       "Chí mạng",       
       "Giáp",
       "Phản đòn",
       "Vàng",
       "Kinh nghiệm",
       "Hút Máu"
    };

    /// <summary>
    /// Slot names indexed by typeOfItem, from 0 for weapon to 5 for wings; SetImage and
    /// CheckTextSet use the same numbering.
    /// </summary>
    private string[] nametype = new string[]{
        "Weapon",
        "Head",
        "Armor",
        "Gloves",
        "Shoes",
        "Wings"
    };

    private string[] nametypeVN = new string[]{
        "Vũ khí",
        "Đầu",
        "Áo giáp",
        "Găng tay",
        "Giày",
        "Cánh"
    };



    /// <summary>
    /// Selects how checkSetItem counts set pieces: 0 counts only the worn pieces, and 1 counts this
    /// item as if it were worn. Any other value leaves the set colours unchanged.
    /// </summary>
    public int typeClick=0;
    public GameObject systemSet;
    /// <summary>
    /// Number of bag entries with isUse 0, computed by countItemNotUse; OnclickUnEquip refuses once
    /// it reaches 40.
    /// </summary>
    private int countItem = 0;
    public GameObject systemSkill;
    public GameObject systemJewels;
    public tk2dTextMesh Line2 = null;

    public tk2dTextMesh textMeshLevelUpgrade = null;
    public tk2dTextMesh textMeshSpecial = null;
    public GameObject systemSpecial;
    public GameObject jewel;
    public GameObject ShopCon=null;

    public GameObject noti=null;
    public GameObject coinSell=null;
    public GameObject _systemJewel=null;
    public GameObject Notifice;
    public GameObject EffPurple;
    public GameObject EffYellow;
    public tk2dSprite spriteBG_Upgrade=null;
    public GameObject Bg_Upgrade=null;
    public GameObject BtnItemNotUse;
    public GameObject BtnItemUse;

    /// <summary>
    /// Loads the bag item by ID and refreshes every part of the dialog. The fields are copied
    /// before the Set and Check calls because those calls read only the fields. checkSetItem runs
    /// after CheckTextSet because it recolours the set texts that CheckTextSet has just written.
    /// </summary>
    public void GetInfo(int id)
    {
        Items = DataController.GetListItemByID(id);
        ItemID = Items.ItemID;
        levelID = Items.levelID;
        typeOfItem = Items.typeOfItem;
        colorItem = Items.Information.color;
        hp = Items.Information.hp;
        attack = Items.Information.attack;
        armor = Items.Information.armor;
        crit = Items.Information.crit;
        priceSell = Items.Information.priceSell;
        levelWear = Items.Information.levelWear;
        itemName = Items.Information.name;
        typeOfWp = Items.typesOfWeapon;
        levelUpgrade = Items.Information.levelUpgrade;

        jewel1 = Items.Information.jewel1;
        jewel2 = Items.Information.jewel2;
        jewel3 = Items.Information.jewel3;

        typejewel1 = Items.Information.typejewel1;
        typejewel2 = Items.Information.typejewel2;
        typejewel3 = Items.Information.typejewel3;

        Increasejewel1 = Items.Information.Increase1;
        Increasejewel2 = Items.Information.Increase2;
        Increasejewel3 = Items.Information.Increase3;

        numeberSpecial = Items.Information.numberSpecial;
        numberPercent = Items.Information.percentSpecial;
        
        systemJewels.SetActive(true);
        coinSell.SetActive(true);
        systemSpecial.SetActive(true);


        SetImage();
        SetText();
        SetJewel();
        CheckTextSet();
        checkSetItem();
        CheckTextSpecial();
        countItemNotUse();

       
    }
    /// <summary>
    /// Shows a shop template chosen by slot type, level and colour. ItemID and the jewel and
    /// special fields keep their earlier values. The jewel, sell and special panels are hidden
    /// instead of refreshed, and checkSetItem and countItemNotUse do not run.
    /// </summary>
    public void GetInfoItemShop(int type, int level, int color)
    {

        Items = DataController.GetInfoItemBytype(type, level, color);
       
        levelID = level;
        typeOfItem = type;
        colorItem = color;
        hp = Items.Information.hp;
        attack = Items.Information.attack;
        armor = Items.Information.armor;
        crit = Items.Information.crit;
        priceSell = Items.Information.priceSell;
        levelWear = Items.Information.levelWear;
        itemName = Items.Information.name;
        typeOfWp = Items.typesOfWeapon;
        levelUpgrade = Items.Information.levelUpgrade;
        systemJewels.SetActive(false);
        coinSell.SetActive(false);
        systemSpecial.SetActive(false);

        SetImage();
        SetText();
      
        CheckTextSet();
    }

    /// <summary>
    /// Counts the bag entries that are not worn. A bag with 39 such items still allows unequip,
    /// while 40 blocks it.
    /// </summary>
    private void countItemNotUse()
    {
        countItem = 0;
        for(int i=0; i < DataController.ItemBags.Count; i++)
        {
            if(DataController.ItemBags[i].isUse == 0)
            {
                countItem++;
            }
        }
    }

    /// <summary>
    /// Rebuilds the three jewel slots. Each slot gets a frame sprite from its jewel type. A
    /// non-zero slot value also adds a new jewel icon parented to the slot and a +N% label line in
    /// the system language.
    /// </summary>
    private void SetJewel()
    {
        // Removes the icon left by a previous item first. Destroy takes effect at the end of the
        // frame, and only the first child of each slot is removed.
        for (int i = 0; i < 3; i++)
        {
            if (boxJewels[i].transform.childCount > 0)
            {
                GameObject.Destroy(boxJewels[i].transform.GetChild(0).gameObject);
            }
        }

        boxJewels[0].GetComponent<tk2dSprite>().SetSprite(nameBorder[typejewel1]);
        boxJewels[1].GetComponent<tk2dSprite>().SetSprite(nameBorder[typejewel2]);
        boxJewels[2].GetComponent<tk2dSprite>().SetSprite(nameBorder[typejewel3]);

        // Example: jewel1 5, typejewel1 1 and Increasejewel1 10 give an icon from nameJewel[1][0]
        // and the text +10% Damage.
        if (jewel1 != 0)
        {
            // The icon is spawned at the slot position and then parented to it, so it sits on the
            // slot.
            GameObject go1 = Instantiate(jewel, boxJewels[0].transform.position, Quaternion.identity);
            go1.GetComponent<tk2dSprite>().SetSprite(GameManager.nameJewel[typejewel1][0]);
            go1.transform.parent = boxJewels[0].transform;

            JewelText[0].SetActive(true);
            if (Application.systemLanguage == SystemLanguage.Vietnamese)
            {
                textMeshJewel[0].text = "+" + Increasejewel1.ToString() + "% " + IncreaseLVN[typejewel1];
            }
            else
            {
                textMeshJewel[0].text = "+" + Increasejewel1.ToString() + "% " + IncreaseL[typejewel1];
            }
            
            textMeshJewel[0].Commit();
        }
        else
        {
            JewelText[0].SetActive(false);
        }

        if (jewel2 != 0)
        {
            GameObject go2 = Instantiate(jewel, boxJewels[1].transform.position, Quaternion.identity);
            go2.GetComponent<tk2dSprite>().SetSprite(GameManager.nameJewel[typejewel2][0]);
            go2.transform.parent = boxJewels[1].transform;

            JewelText[1].SetActive(true);
            if (Application.systemLanguage == SystemLanguage.Vietnamese)
            {
                textMeshJewel[1].text = "+" + Increasejewel2.ToString() + "% " + IncreaseLVN[typejewel2];
            }
            else
            {
                textMeshJewel[1].text = "+" + Increasejewel2.ToString() + "% " + IncreaseL[typejewel2];
            }
            textMeshJewel[1].Commit();
        }
        else
        {
            JewelText[1].SetActive(false);
        }

        if (jewel3 != 0)
        {
            GameObject go3 = Instantiate(jewel, boxJewels[2].transform.position, Quaternion.identity);
            go3.GetComponent<tk2dSprite>().SetSprite(GameManager.nameJewel[typejewel3][0]);
            go3.transform.parent = boxJewels[2].transform;
            JewelText[2].SetActive(true);
            if (Application.systemLanguage == SystemLanguage.Vietnamese)
            {
                textMeshJewel[2].text = "+" + Increasejewel3.ToString() + "% " + IncreaseLVN[typejewel3];
            }
            else
            {
                textMeshJewel[2].text = "+" + Increasejewel3.ToString() + "% " + IncreaseL[typejewel3];
            }
          
            textMeshJewel[2].Commit();
        }
        else
        {
            JewelText[2].SetActive(false);
        }
        
    }

    /// <summary>
    /// Writes the four stats, the price, the required level, the name and the slot name.
    /// </summary>
    private void SetText()
    {
        textMeshInfo[0].text = hp.ToString();
        textMeshInfo[0].Commit();
        textMeshInfo[1].text = attack.ToString();
      	textMeshInfo[1].Commit();
        textMeshInfo[2].text = armor.ToString();
		textMeshInfo[2].Commit();
        textMeshInfo[3].text = crit.ToString();
		textMeshInfo[3].Commit();
        // Case 2 leaves textMeshInfo[4] as an earlier call set it.
        switch(typeofTable)
        {
            case 0:
                textMeshInfo[4].text = priceSell.ToString();
                textMeshInfo[4].Commit();
                BtnItemNotUse.SetActive(true);
                BtnItemUse.SetActive(false);
            break;
            case 1:
                textMeshInfo[4].text = priceSell.ToString();
                textMeshInfo[4].Commit();
                BtnItemNotUse.SetActive(false);
                BtnItemUse.SetActive(true);
            break;
            case 2:
                BtnItemNotUse.SetActive(false);
                BtnItemUse.SetActive(false);
            break;
        }
        
        textMeshInfo[5].text = levelWear.ToString();
        textMeshInfo[5].Commit();
        // Red marks a level the player has not reached yet; ChangeColortext flashes this same
        // text.
        if(GameManager.lvPlayer < levelWear)
        {
            textMeshInfo[5].color = new Color(1, 0, 0, 1);
        }
        else
        {
            textMeshInfo[5].color = new Color(1, 1, 1, 1);
        }
        
        // Weapons take their name from GameManager.nameWpShop by level and weapon kind instead of
        // the stored name.
        if(typeOfItem == 0)
        {
            textMeshInfo[6].text = GameManager.nameWpShop[levelID][typeOfWp];
            textMeshInfo[6].Commit();
        }
        else
        {
            textMeshInfo[6].text = itemName;
            textMeshInfo[6].Commit();
        }
        // Slot type 5 has no jewel section, and every other type shows it.
        if(typeOfItem == 5)
        {
            _systemJewel.SetActive(false);
        }
        else
        {
            _systemJewel.SetActive(true);
        }
        textMeshInfo[6].color = GameManager.colorLight[colorItem];

        if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            textMeshInfo[7].text = nametypeVN[typeOfItem];
        }
        else
        {
            textMeshInfo[7].text = nametype[typeOfItem];
        }
        textMeshInfo[7].Commit();
    }

    /// <summary>
    /// Sets the effect, icon, tint, frame and background sprites from the slot type, level and
    /// colour, and shows or hides the upgrade badge.
    /// </summary>
    public void SetImage()
    {
        if (colorItem == 3)
        {
            EffYellow.SetActive(true);
            EffPurple.SetActive(false);

        }else if(colorItem == 4)
        {
            EffPurple.SetActive(true);
            EffYellow.SetActive(false);
        }
        else
        {
            EffYellow.SetActive(false);
            EffPurple.SetActive(false);
        }
        // Both sprites get the same icon, and spriteLight is then tinted with the colour for
        // colorItem. A typeOfItem outside 0 to 5 keeps the previous icon.
        switch (typeOfItem)
        {
            case 0:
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

        // Example: levelUpgrade 3 with colorItem 2 shows the badge sprite from colorBg_Upgrade[2]
        // with the text +3.
        if(levelUpgrade > 0)
        {
            Bg_Upgrade.SetActive(true);
            spriteBG_Upgrade.SetSprite(colorBg_Upgrade[colorItem]);
            textMeshLevelUpgrade.text = "+" + levelUpgrade.ToString();
            textMeshLevelUpgrade.Commit();
        }
        else
        {
            Bg_Upgrade.SetActive(false);
        }
    }
    /// <summary>
    /// Types 1 to 4 show the set panel with three set-bonus names for the item's level. Type 0
    /// shows the skill panel, and any other type hides both panels.
    /// </summary>
    private void CheckTextSet()
    {
        if (typeOfItem >= 1 && typeOfItem < 5)
        {
            systemSet.SetActive(true);
            systemSkill.SetActive(false);
            Line2.text = "Set";
            if (Application.systemLanguage == SystemLanguage.Vietnamese)
            {
                textMeshSet[0].text = GameManager.nameSetPos1VN[levelID];
                textMeshSet[1].text = GameManager.nameSetPos2VN[levelID];
                textMeshSet[2].text = GameManager.nameSetPos3VN[levelID];
            }
            else
            {
                textMeshSet[0].text = GameManager.nameSetPos1[levelID];
                textMeshSet[1].text = GameManager.nameSetPos2[levelID];
                textMeshSet[2].text = GameManager.nameSetPos3[levelID];
            }
            


        }else if(typeOfItem == 0)
        {
            Line2.text = "Skill";
            systemSet.SetActive(false);
            systemSkill.SetActive(true);
            // Skill icons are read at row levelID + 1, so GameManager.nameSkill must hold a row at
            // that index for every weapon level.
            Boxskill[0].GetComponent<tk2dSprite>().SetSprite(GameManager.nameSkill[levelID + 1][0]);
            Boxskill[1].GetComponent<tk2dSprite>().SetSprite(GameManager.nameSkill[levelID + 1][1]);
            Boxskill[2].GetComponent<tk2dSprite>().SetSprite(GameManager.nameSkill[levelID + 1][2]);
            // Each colour step unlocks one more skill: 0 locks all three, 1 frees the first, 2
            // frees the first two, and 3 and 4 free all three.
            switch(colorItem)
           {
                case 0:
                    LockSKill[0].SetActive(true);
                    LockSKill[1].SetActive(true);
                    LockSKill[2].SetActive(true);
                    break;
                case 1:
                    LockSKill[0].SetActive(false);
                    LockSKill[1].SetActive(true);
                    LockSKill[2].SetActive(true);
                    break;
                case 2:
                    LockSKill[0].SetActive(false);
                    LockSKill[1].SetActive(false);
                    LockSKill[2].SetActive(true);
                    break;
                case 3:
                    LockSKill[0].SetActive(false);
                    LockSKill[1].SetActive(false);
                    LockSKill[2].SetActive(false);
                    break;
                case 4:
                    LockSKill[0].SetActive(false);
                    LockSKill[1].SetActive(false);
                    LockSKill[2].SetActive(false);
                    break;
            }


        }else
        {
            systemSet.SetActive(false);
            systemSkill.SetActive(false);
            Line2.text = "Set";
        }
    }


    /// <summary>
    /// Builds the special bonus line. For example, numberPercent 15 with numeberSpecial 6 gives
    /// +15% EXP.
    /// </summary>
    void CheckTextSpecial()
    {
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            textMeshSpecial.text = "+" + numberPercent.ToString() + "% " + SpecialNameVN[numeberSpecial];
        }
        else
        {
            textMeshSpecial.text = "+" + numberPercent.ToString() + "% " + SpecialName[numeberSpecial];
        }
       
        textMeshSpecial.Commit();
    }

    /// <summary>
    /// Colours the three set-bonus lines green or grey by how many of slots 1 to 4 in
    /// GameManager.wear hold this item's level.
    /// </summary>
    void checkSetItem()
    {
        if (typeOfItem >= 1 && typeOfItem < 5)
        {
            countSet = 0;
            switch (typeClick)
            {
                // Counts only worn pieces: 2 matches light the first bonus, 3 light the first two
                // and 4 light all three, while 0 or 1 leave all three grey.
                case 0:
                    for (int i = 1; i < 5; i++)
                    {
                        if (GameManager.wear[i] == levelID)
                        {
                            countSet++;
                        }
                    }
                    if (countSet == 1 || countSet == 0)
                    {
                        textMeshSet[0].color = new Color(0.4f, 0.4f, 0.4f, 1);
                        textMeshSet[1].color = new Color(0.4f, 0.4f, 0.4f, 1);
                        textMeshSet[2].color = new Color(0.4f, 0.4f, 0.4f, 1);
                    }

                    if (countSet == 2)
                    {
                        textMeshSet[0].color = new Color(0.0f, 1, 0f, 1f);
                        textMeshSet[1].color = new Color(0.4f, 0.4f, 0.4f, 1);
                        textMeshSet[2].color = new Color(0.4f, 0.4f, 0.4f, 1);
                    }
                    if (countSet == 3)
                    {
                        textMeshSet[0].color = new Color(0.0f, 1, 0f, 1f);
                        textMeshSet[1].color = new Color(0.0f, 1, 0f, 1f);
                        textMeshSet[2].color = new Color(0.4f, 0.4f, 0.4f, 1f);
                    }
                    if (countSet == 4)
                    {
                        textMeshSet[0].color = new Color(0.0f, 1, 0f, 1f);
                        textMeshSet[1].color = new Color(0.0f, 1, 0f, 1f);
                        textMeshSet[2].color = new Color(0.0f, 1, 0f, 1f);
                    }
                    break;
                // Counts the item itself as worn, so the thresholds drop by one. If the piece worn
                // in this item's slot has the same level, it is taken out of the count because
                // this item takes its place. Example: slots 1 to 4 hold levels 2, 2, 2 and 7 and a
                // level 2 item of type 1 is shown. That gives 3 matches, minus 1 for slot 1, which
                // leaves 2, so the first two lines turn green.
                case 1:
                    for (int i = 1; i < 5; i++)
                    {
                        if (GameManager.wear[i] == levelID)
                        {
                            countSet++;
                        }
                    }
                    if (levelID == GameManager.wear[typeOfItem])
                    {
                        countSet--;
                    }
                    if (countSet <= 0)
                    {
                        textMeshSet[0].color = new Color(0.4f, 0.4f, 0.4f, 1);
                        textMeshSet[1].color = new Color(0.4f, 0.4f, 0.4f, 1);
                        textMeshSet[2].color = new Color(0.4f, 0.4f, 0.4f, 1);
                    }

                    if (countSet == 1)
                    {
                        textMeshSet[0].color = new Color(0.0f, 1, 0f, 1f);
                        textMeshSet[1].color = new Color(0.4f, 0.4f, 0.4f, 1);
                        textMeshSet[2].color = new Color(0.4f, 0.4f, 0.4f, 1);
                    }
                    if (countSet == 2)
                    {
                        textMeshSet[0].color = new Color(0.0f, 1, 0f, 1f);
                        textMeshSet[1].color = new Color(0.0f, 1, 0f, 1f);
                        textMeshSet[2].color = new Color(0.4f, 0.4f, 0.4f, 1f);
                    }
                    if (countSet >= 3)
                    {
                        textMeshSet[0].color = new Color(0.0f, 1, 0f, 1f);
                        textMeshSet[1].color = new Color(0.0f, 1, 0f, 1f);
                        textMeshSet[2].color = new Color(0.0f, 1, 0f, 1f);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Moves the dialog object to a fixed position instead of destroying it; each completed equip,
    /// unequip, sell or cancel ends here.
    /// </summary>
    void OnTap()
    {
        gameObject.transform.position = new Vector3(0, 10, -1);
    
    }
        
    /// <summary>
    /// Equips the shown bag item if the player's level reaches levelWear, and otherwise flashes the
    /// level text.
    /// </summary>
    public void OnclickEquip()
    {
        AudioController.Instance.SoundbuttonAll();
        if (GameManager.lvPlayer >= levelWear) {
            AudioController.Instance.SoundbuttonAll();
            // A value of -1 in GameManager.indexItem means nothing is worn in this slot, so only
            // the new item is instanced. Otherwise the worn piece's ID and type are read first and
            // go through InstanceItemClose before the new item is instanced. In both branches the
            // icon leaves GameManager.ListAllItem before it is destroyed, and the bag entry at
            // numberinList is marked worn.
            if (GameManager.indexItem[typeOfItem] == -1)
            {
                GameManager.ListAllItem.Remove(IconItem);
                DataController.ItemBags[numberinList].isUse = 1;
                GameObject.Destroy(IconItem);
                systemBag.InstanceItem(ItemID);
            }
            else
            {
                IDinUse = GameManager.indexItem[typeOfItem];
                typeInUse = GameManager.IndexType[typeOfItem];
                GameManager.ListAllItem.Remove(IconItem);
                DataController.ItemBags[numberinList].isUse = 1;
                GameObject.Destroy(IconItem);
                systemBag.InstanceItemClose(IDinUse, typeInUse, 1, true);
                systemBag.InstanceItem(ItemID);
            }
            OnTap();
        } else
        {
            StartCoroutine(ChangeColortext());
        }
        // Runs whether or not the equip went ahead; at tutorial stage 2, step 10, it moves the
        // shop tutorial on.
        if (GameManager.Tutorial == 2 & (int)GameManager.TutorialNoSave == 10) 
        {
            ShopCon.GetComponent<ShopController> ().Movetutorial (1);
        }		
    }
    /// <summary>
    /// Takes the worn item off through InstanceItemClose with 0 and false. If 40 or more unworn
    /// items are already in the bag, it plays an error sound and shows a notice instead.
    /// </summary>
    void OnclickUnEquip()
    {
        if(countItem < 40) {
        AudioController.Instance.SoundbuttonAll();
        systemBag.InstanceItemClose(ItemID, typeOfItem, 0, false);
        GameObject.Destroy(IconItem);
        OnTap();
     } else {
            AudioController.Instance.SoundError();
            // New notices spawn at y 1.8, and every notice in GameManager.ListNoti is tweened so
            // the newest sits at 1.8 and each older one sits 0.4 higher. With three notices,
            // indexes 0, 1 and 2 go to 2.6, 2.2 and 1.8.
            GameObject notice = Instantiate(Notifice, new Vector3(0, 1.8f, -2), Quaternion.identity);
            GameManager.ListNoti.Add(notice);
            for (int i=0; i < GameManager.ListNoti.Count; i++)
            {
                (GameManager.ListNoti[i].transform.DOMoveY(1.8f + 0.4f * (GameManager.ListNoti.Count - (i+1)),0.1f, false)).SetEase(Ease.Linear);
            }
     }
    }
    /// <summary>
    /// Colours 3 and 4 ask for confirmation through noti first, and lower colours sell at once
    /// through OnclickOK.
    /// </summary>
    void OnclickSell()
    {
        AudioController.Instance.SoundbuttonAll();
        if (colorItem > 2)
        {  
            noti.SetActive(true);
        }
        else
        {

          OnclickOK();
        }
      
    }
    /// <summary>
    /// Shows the level text white for 0.25 seconds, then red again. It starts only when the
    /// player's level is below levelWear, so red is the colour SetText had already set.
    /// </summary>
    IEnumerator ChangeColortext()
    {
        textMeshInfo[5].color = new Color(1, 1, 1, 1);
        yield return new WaitForSeconds(0.25f);
        textMeshInfo[5].color = new Color(1, 0, 0, 1);
    }

    /// <summary>
    /// Hiding noti here covers both the direct sale and the confirmed one. The loaded record leaves
    /// DataController.ItemBags and its icon is destroyed before systemBag reorders the bag with
    /// SortLayer and then SapXep.
    /// </summary>
    void OnclickOK()
    {

        AudioController.Instance.SoundSellItem();
        noti.SetActive(false);
        GameManager.totalCoin += priceSell;
        DataController.ItemBags.Remove(Items);
        GameObject.Destroy(IconItem);
        systemBag.SortLayer();
        systemBag.SapXep();
        OnTap();
    }
    /// <summary>
    /// Cancels the sale: it closes the confirmation and moves the dialog away without touching the
    /// bag or the coins.
    /// </summary>
    void OnclickNo()
    {
        AudioController.Instance.SoundbuttonAll();
        noti.SetActive(false);
        OnTap();
    }

}
