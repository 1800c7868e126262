/*
 * Drives an upgrade panel with three tabs chosen by index: stat upgrade (0), socketing jewels into
 * an item (1) and joining two jewels into one (2). On enable it fills the right-hand boxes with
 * bag items that have isUse 1 and are not type 5. InstanceItem then records the chosen id in
 * GameManager.idItem, flies a copy into BoxItem, and Settext loads that item's record into `its`,
 * which OnclickUpgrade, SetBoxJewel, Craft and SetDataItem all change. Slot choices for socketing
 * and joining sit in shared GameManager arrays that this class reads and resets to -1 or 0.
 * Joining spends gems and starts RunJoin, and FinishJoin swaps the two source jewels for one jewel
 * a level higher.
 */
using UnityEngine;
using System;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class SystemUpgradeController : MonoBehaviour {

    public GameObject[] systemLeft;
    public GameObject[] btnBigOff;
    public GameObject[] btnBigOn;

    public GameObject[] BoxItemRight;
    public GameObject ItemUpgrade;
    public GameObject ItemNotUpgrade;
    public GameObject BoxItem;

    /// <summary>
    /// The next free right-hand box. OnEnable resets it and advances it once per qualifying bag
    /// item, so BoxItemRight needs at least as many boxes as there are such items.
    /// </summary>
    private int count = 0;
    /// <summary>
    /// The copy that InstanceItem flies into BoxItem. FinishMove and LoadData use it, so both need
    /// InstanceItem to have run first.
    /// </summary>
    private GameObject items;

    public GameObject[] boxJewels;

    /// <summary>
    /// The record for GameManager.idItem, loaded by Settext. Upgrades, sockets and unsockets are
    /// written straight into its Information.
    /// </summary>
    private ItemController its;

    public GameObject IconItem;
    public tk2dTextMesh[] textMeshAll;

    public GameObject jewel;
    public GameObject systemJewel;

    /// <summary>
    /// Sprite names looked up by a slot's jewel type. SetBoxJewel uses typejewel1 to typejewel3
    /// directly as the index, so those must be 0 to 3.
    /// </summary>
    private string[] nameBorder = { "HpBo", "AtkBo", "DefBo", "CritBo" };
    
    public tk2dTextMesh textMeshCoinUpgrade;
    /// <summary>
    /// The cost of the next upgrade. Settext copies it from the displayed copy's
    /// ItemUpgradeAndCraft, and OnclickUpgrade charges it.
    /// </summary>
    public int coinUP;

    public GameObject ShopCon;
    public GameObject btnClose;

    public GameObject Notifice;
    public GameObject Board;

    public GameObject _eff;
    public GameObject systemItemUpgrade;
    public Transform _craftTransform;

    private InfoJewel Jewels0;
    private InfoJewel Jewels;
    private InfoJewel Jewels1;

    public GameObject[] BoxItemJoinRight;

    /// <summary>
    /// RandomInstance writes this and AddJewelsToList reads it, so they must run in that order.
    /// </summary>
    private int randomIncrease;

    public GameObject Runjoin;

    private Tween _t;

    /// <summary>
    /// The gem cost of a join, set by SetPrice. A level-5 pair or a mismatched pair leaves the
    /// previous value in place.
    /// </summary>
    private int PriceJoin;
    public tk2dTextMesh textMeshPriceJoin;

    void OnEnable()
    {
        // Before tutorial step 4 the board is shown at whatever scale it already has, with no grow
        // animation.
        if (GameManager.Tutorial > 3)
        {
            Board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            Board.transform.DOScale(1f, 0.75f).SetEase(Ease.OutBack);
        }

        // Clearing the shared lists and the counter before refilling keeps repeated enables from
        // adding duplicates.
        GameManager.ListAllItemUpgrade.Clear();
        GameManager.ListJewels.Clear();
        count = 0;

        // Only child 0 of each box is destroyed. Unity defers Destroy to the end of the frame, so
        // the old child still counts as a child during the refill loop below.
        for (int i = 0; i < BoxItemRight.Length; i++)
        {
            if (BoxItemRight[i].transform.childCount > 0)
            {
                Destroy(BoxItemRight[i].transform.GetChild(0).gameObject);
            }
        }

        for (int i = 0; i < DataController.ItemBags.Count; i++)
        {
            if (DataController.ItemBags[i].isUse == 1 && DataController.ItemBags[i].typeOfItem != 5)
            {
                // Setting transform.parent keeps the world position, so the copy stays on its box.
                // The scale is set to 1 after parenting so the box's own scale does not shrink or
                // grow it.
                GameObject itemUP = Instantiate(ItemUpgrade, BoxItemRight[count].transform.position, Quaternion.identity);
                itemUP.transform.parent = BoxItemRight[count].transform;
                itemUP.GetComponent<ItemUpgradeAndCraft>().SetData(DataController.ItemBags[i].ItemID);
                itemUP.transform.localScale = new Vector3(1f, 1f, 1f);

                GameManager.ListAllItemUpgrade.Add(itemUP);

                count++;
            }
        }

        // The upgrade-cost text matters only on tab 0, so other tabs leave it untouched.
        if (GameManager.IdtabUpgrade == 0)
        {
            textMeshCoinUpgrade.text = "0";
            textMeshCoinUpgrade.Commit();
        }

        // Closing is blocked during tutorial steps 2 and 3. Craft turns the collider back on at
        // step 4.
        if (GameManager.Tutorial == 2 || GameManager.Tutorial == 3)
        {
            btnClose.GetComponent<Collider>().enabled = false;
        }
    }

    private void OnclickBigBtn(tk2dUIItem uiitem) {
        AudioController.Instance.SoundbuttonAll();
        int index = uiitem.gameObject.GetComponent<IndexController>().index;
        // Settext and OnEnable read this to decide whether to update the cost text.
        GameManager.IdtabUpgrade = index;
        OnClickTapUpandCraft(index);
    }

    /// <summary>
    /// Switching tabs drops the selected item (idItem -1) and zeroes the four stat texts before
    /// showing the chosen tab. Valid values are 0 to 2; any other value takes the join branch.
    /// </summary>
    public void OnClickTapUpandCraft(int idbtn) {
        if (BoxItem.transform.childCount > 0) {
            Destroy(BoxItem.transform.GetChild(0).gameObject);
        }
        GameManager.idItem = -1;
        for (int i = 0; i < 4; i++) {
            textMeshAll[i].text = "0";
            textMeshAll[i].Commit();
        }

        for (int i = 0; i < 3; i++) {
            if (i == idbtn) {
                systemLeft[i].SetActive(true);
                btnBigOn[i].SetActive(true);
                btnBigOff[i].SetActive(false);
            } else {
                systemLeft[i].SetActive(false);
                btnBigOn[i].SetActive(false);
                btnBigOff[i].SetActive(true);
            }
        }

        // Tab 0 shows only the item panel. Tab 1 shows both panels and empties the three socket
        // boxes along with their pending choices. Tab 2 shows only the jewel panel and empties the
        // two join boxes.
        if (idbtn == 0) {
            systemItemUpgrade.SetActive(true);
            systemJewel.SetActive(false);
        } else if (idbtn == 1) {
            systemItemUpgrade.SetActive(true);
            systemJewel.SetActive(true);
            systemJewel.GetComponent<SystemJewel>().Instance();

            for (int i = 0; i < 3; i++) {
                if (boxJewels[i].transform.childCount > 0) {
                    Destroy(boxJewels[i].transform.GetChild(0).gameObject);
                }
                GameManager.IndexposCraft[i] = -1;
                GameManager.IdjewelCraft[i] = -1;
                GameManager.IncreaseCraft[i] = 0;
                GameManager.IdJewelss[i] = 0;
            }
        } else {
            for (int i = 0; i < 2; i++)
            {
                if (BoxItemJoinRight[i].transform.childCount > 0)
                {
                    Destroy(BoxItemJoinRight[i].transform.GetChild(0).gameObject);
                }
                GameManager.IdjewelJoin[i] = -1;
                GameManager.typeJoinJewel[i] = -1;
                GameManager.levelJoinJewel[i] = -1;

                GameManager.IdJewelss[i] = 0;

                BoxItemJoinRight[i].GetComponent<Collider2D>().enabled = true;
            }

            systemJewel.SetActive(true);
            systemItemUpgrade.SetActive(false);
            systemJewel.GetComponent<SystemJewel>().Instance();
        }
        // This moves the tutorial forward only at step 3, sub-step 2.
        if (GameManager.Tutorial == 3 && GameManager.TutorialNoSave == 2) {
            ShopCon.GetComponent<ShopController>().Movetutorial(6);
        }
    }

    private void OnclickClose() {
        AudioController.Instance.SoundbuttonAll();
        Board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        this.gameObject.SetActive(false);
    }

    public void InstanceItem(int id)
    {
        if (BoxItem.transform.childCount > 0)
        {
            Destroy(BoxItem.transform.GetChild(0).gameObject);
        }
        // Completing a running flight first runs FinishMove while `items` still points to the old
        // copy. That happens before `items` is replaced below, and the old copy is still there
        // because Destroy is deferred.
        if (_t != null)
        {
            if (_t.IsPlaying())
                _t.Complete();
        }
        items = Instantiate(ItemNotUpgrade, IconItem.transform.position, Quaternion.identity);
        // The new copy starts at IconItem and moves in a straight line to BoxItem over 0.5
        // seconds. FinishMove then snaps it to the box's local origin at scale 1.
        _t = items.transform.DOMove(BoxItem.transform.position, 0.5f).SetEase(Ease.Linear).OnComplete(FinishMove);
        items.GetComponent<ItemUpgradeAndCraft>().SetData(id);
        // This must be set before Settext, because Settext looks the item up by this id.
        GameManager.idItem = id;
        items.transform.parent = BoxItem.transform;
        Settext();
    }

    private void FinishMove()
    {
        items.transform.localPosition = Vector3.zero;
        items.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Refreshes both the icon and the flown copy after a stat change, then redraws the texts.
    /// </summary>
    public void LoadData() {
        IconItem.GetComponent<ItemUpgradeAndCraft>().SetData(GameManager.idItem);
        items.GetComponent<ItemUpgradeAndCraft>().SetData(GameManager.idItem);
        Settext();
    }

    private void OnclickUpgrade()
    {
        // The level cap is (color + 1) * 5, so color 2 caps at 15. The idItem check comes first,
        // so `its` is not read when nothing is selected.
        if (GameManager.idItem == -1 || its.Information.levelUpgrade >= (its.Information.color + 1) * 5)
        {
            AudioController.Instance.SoundError();
        }
        else if (GameManager.totalCoin >= coinUP)
        {
            AudioController.Instance.SoundbuttonAll();
            GameManager.totalCoin -= coinUP;
            // Each level adds a tenth of the item's base hp, attack and armor (rounded up), and the
            // next level costs a fifth more.
            its.Information.levelUpgrade++;
            // Traced with integer division: a record with hp 95, attack 13 and armor 20 gains 9
            // hp, 2 attack and 2 armor. A price of 100 becomes 120.
            its.Information.hp += its.hp / 10;
            its.Information.attack += (its.attack + 9) / 10;
            its.Information.armor += (its.armor + 9) / 10;
            its.Information.priceUpgrade += its.Information.priceUpgrade / 5;
            LoadData();
        }
        else
        {
            // With too few coins nothing is spent; only the shop controller is told.
            ShopCon.GetComponent<ShopController>().ChangeColortextCoin();
        }
    }

    /// <summary>
    /// Redraws the three socket boxes for the selected item and does nothing when none is selected.
    /// It clears pending socket choices, sets each box's type and border sprite, and places the
    /// equipped jewel in each slot whose jewel id is not 0. A filled slot's collider is turned off,
    /// so only empty slots take a jewel.
    /// </summary>
    public void SetBoxJewel() {
        if (GameManager.idItem != -1) {
            for (int i = 0; i < 3; i++)
            {
                if (boxJewels[i].transform.childCount > 0) {
                    Destroy(boxJewels[i].transform.GetChild(0).gameObject);
                }
                GameManager.IndexposCraft[i] = -1;
                GameManager.IdjewelCraft[i] = -1;
                GameManager.IncreaseCraft[i] = 0;
                GameManager.IdJewelss[i] = 0;
            }

            boxJewels[0].GetComponent<IndexJewels>().indexType = its.Information.typejewel1;
            boxJewels[1].GetComponent<IndexJewels>().indexType = its.Information.typejewel2;
            boxJewels[2].GetComponent<IndexJewels>().indexType = its.Information.typejewel3;

            boxJewels[0].GetComponent<tk2dSprite>().SetSprite(nameBorder[its.Information.typejewel1]);
            boxJewels[1].GetComponent<tk2dSprite>().SetSprite(nameBorder[its.Information.typejewel2]);
            boxJewels[2].GetComponent<tk2dSprite>().SetSprite(nameBorder[its.Information.typejewel3]);

            if (its.Information.jewel1 != 0)
            {
                GameObject jewels = Instantiate(jewel, boxJewels[0].transform.position, Quaternion.identity);
                jewels.GetComponent<JewelEquiped>().SetData(its.Information.jewel1);
                jewels.GetComponent<JewelEquiped>().IndexPos = 0;
                jewels.transform.parent = boxJewels[0].transform;

                boxJewels[0].GetComponent<Collider2D>().enabled = false;
            }
            else
            {
                boxJewels[0].GetComponent<Collider2D>().enabled = true;
            }

            if (its.Information.jewel2 != 0)
            {
                GameObject jewels = Instantiate(jewel, boxJewels[1].transform.position, Quaternion.identity);
                jewels.GetComponent<JewelEquiped>().SetData(its.Information.jewel2);
                jewels.GetComponent<JewelEquiped>().IndexPos = 1;
                jewels.transform.parent = boxJewels[1].transform;

                boxJewels[1].GetComponent<Collider2D>().enabled = false;
            }
            else
            {
                boxJewels[1].GetComponent<Collider2D>().enabled = true;
            }

            if (its.Information.jewel3 != 0)
            {
                GameObject jewels = Instantiate(jewel, boxJewels[2].transform.position, Quaternion.identity);
                jewels.GetComponent<JewelEquiped>().SetData(its.Information.jewel3);
                jewels.GetComponent<JewelEquiped>().IndexPos = 2;
                jewels.transform.parent = boxJewels[2].transform;

                boxJewels[2].GetComponent<Collider2D>().enabled = false;
            }
            else
            {
                boxJewels[2].GetComponent<Collider2D>().enabled = true;
            }
            systemJewel.GetComponent<SystemJewel>().Instance();

            // During tutorial step 3 only the first slot can take a jewel.
            if (GameManager.Tutorial == 3)
            {
                boxJewels[1].GetComponent<Collider2D>().enabled = false;
                boxJewels[2].GetComponent<Collider2D>().enabled = false;
            }
        }
    }

    /// <summary>
    /// On tab 0 a capped item shows MAX and keeps the previous coinUP. The four texts are hp,
    /// attack, armor and crit, in that order.
    /// </summary>
    private void Settext() {
        its = DataController.GetListItemByID(GameManager.idItem);
        if (GameManager.IdtabUpgrade == 0) {
            if (its.Information.levelUpgrade < (its.Information.color + 1) * 5) {
                coinUP = items.GetComponent<ItemUpgradeAndCraft>().coinUpgrade;
                textMeshCoinUpgrade.text = coinUP.ToString();
                textMeshCoinUpgrade.Commit();
            } else {
                textMeshCoinUpgrade.text = "MAX";
                textMeshCoinUpgrade.Commit();
            }
        }

        textMeshAll[0].text = its.Information.hp.ToString();
        textMeshAll[0].Commit();
        textMeshAll[1].text = its.Information.attack.ToString();
        textMeshAll[1].Commit();
        textMeshAll[2].text = its.Information.armor.ToString();
        textMeshAll[2].Commit();
        textMeshAll[3].text = its.Information.crit.ToString();
        textMeshAll[3].Commit();
    }

    /// <summary>
    /// For each slot with a pending choice (IndexposCraft not -1), this copies the jewel id and
    /// increase into the item. It then uses IdjewelCraft as an index into JewelBags to mark that
    /// jewel isUse 1. The notice and effect appear only if at least one slot was filled.
    /// InstanceNotifice clears the pending arrays before SetBoxJewel redraws.
    /// </summary>
    public void Craft() {
        AudioController.Instance.SoundbuttonAll();
        if (GameManager.idItem != -1) {
            if (GameManager.IndexposCraft[0] != -1) {
                its.Information.jewel1 = GameManager.IdJewelss[0];
                its.Information.Increase1 = GameManager.IncreaseCraft[0];
                DataController.JewelBags[GameManager.IdjewelCraft[0]].isUse = 1;
            }

            if (GameManager.IndexposCraft[1] != -1) {
                its.Information.jewel2 = GameManager.IdJewelss[1];
                its.Information.Increase2 = GameManager.IncreaseCraft[1];
                DataController.JewelBags[GameManager.IdjewelCraft[1]].isUse = 1;
            }

            if (GameManager.IndexposCraft[2] != -1) {
                its.Information.jewel3 = GameManager.IdJewelss[2];
                its.Information.Increase3 = GameManager.IncreaseCraft[2];
                DataController.JewelBags[GameManager.IdjewelCraft[2]].isUse = 1;
            }

            if (GameManager.IndexposCraft[0] != -1 || GameManager.IndexposCraft[1] != -1 || GameManager.IndexposCraft[2] != -1)
            {
                InstanceNotifice();
                InstanceEff();
            } 
            SetBoxJewel();
        } else {
            AudioController.Instance.SoundError();
        }

        // Tutorial step 4 moves forward and unblocks closing whether or not anything was socketed.
        if (GameManager.Tutorial == 4)
        {
            ShopCon.GetComponent<ShopController>().Movetutorial(7);

            btnClose.GetComponent<Collider>().enabled = true;
        }
    }

    /// <summary>
    /// Shows a type-1 notice at a fixed spot and resets all three pending socket choices.
    /// </summary>
    private void InstanceNotifice() {
        AudioController.Instance.SoundCraftSuccess();
        GameObject noti = Instantiate(Notifice, new Vector3(0, 0, -2), Quaternion.identity);
        noti.GetComponent<NotificeController>().type = 1;
        for (int i = 0; i < 3; i++) {
            GameManager.IndexposCraft[i] = -1;
            GameManager.IdjewelCraft[i] = -1;
            GameManager.IncreaseCraft[i] = 0;
            GameManager.IdJewelss[i] = 0;
        }
    }

    public void SetPrice()
    {
        // Prices double per level: 50, 100, 200, 400. Level 5 shows MAX. With both slots empty, -1
        // equals -1 and no case matches, so the text stays as it was.
        if (GameManager.typeJoinJewel[0] == GameManager.typeJoinJewel[1] && GameManager.levelJoinJewel[0] == GameManager.levelJoinJewel[1])
        {
            switch (GameManager.levelJoinJewel[0])
            {
                case 1:
                    PriceJoin = 50;
                    textMeshPriceJoin.text = PriceJoin.ToString();
                    textMeshPriceJoin.Commit();
                    break;
                case 2:
                    PriceJoin = 100;
                    textMeshPriceJoin.text = PriceJoin.ToString();
                    textMeshPriceJoin.Commit();
                    break;
                case 3:
                    PriceJoin = 200;
                    textMeshPriceJoin.text = PriceJoin.ToString();
                    textMeshPriceJoin.Commit();
                    break;
                case 4:
                    PriceJoin = 400;
                    textMeshPriceJoin.text = PriceJoin.ToString();
                    textMeshPriceJoin.Commit();
                    break;
                case 5:
                    textMeshPriceJoin.text = "MAX";
                    textMeshPriceJoin.Commit(); 
                        break;
            }
        }
        else
        {
            textMeshPriceJoin.text = "0";
            textMeshPriceJoin.Commit();
        }
    }

    /// <summary>
    /// Acts only when both join slots hold a jewel. Success spends the PriceJoin that SetPrice last
    /// set, bumps two counters and starts RunJoin. Failure picks a notice: 10 for a type or level
    /// mismatch, 11 for level 5 or higher, 12 for too few gems.
    /// </summary>
    private void OnclickJoinJewel()
    {
        if (GameManager.typeJoinJewel[0] != -1 && GameManager.typeJoinJewel[1] != -1)
        {
            if (GameManager.totalGem >= PriceJoin && GameManager.typeJoinJewel[0] == GameManager.typeJoinJewel[1] && GameManager.levelJoinJewel[0] == GameManager.levelJoinJewel[1] && GameManager.levelJoinJewel[0] < 5)
            {
                GameManager.totalGem -= PriceJoin;
                GameManager.MaxClip[7]++;
                GameManager.MaxClipDaily[3]++;
                Runjoin.GetComponent<RunJoin>().Socket();
            }
            else
            {
                GameObject noti = Instantiate(Notifice, new Vector3(0, 0, -2), Quaternion.identity);
                if (GameManager.typeJoinJewel[0] != GameManager.typeJoinJewel[1] || GameManager.levelJoinJewel[0] != GameManager.levelJoinJewel[1])
                {
                    noti.GetComponent<NotificeController>().type = 10;
                }
                else if (GameManager.levelJoinJewel[0] >= 5)
                {
                    noti.GetComponent<NotificeController>().type = 11;
                }
                else if (GameManager.totalGem < PriceJoin)
                {
                    noti.GetComponent<NotificeController>().type = 12;
                }
                else
                {
                    noti.GetComponent<NotificeController>().type = 10;
                }
                // The boxes are emptied after the notice is chosen from them.
                CheckBoxJoin();
                systemJewel.GetComponent<SystemJewel>().Instance();
            }
        }
    }

    /// <summary>
    /// Unity's integer Random.Range excludes the upper bound, so level 2 with type 0 gives 8 to 11.
    /// Types 0 and 2 share their ranges. Other levels or types leave randomIncrease as it was.
    /// </summary>
    private void RandomInstance(int typeOfItem, int level)
    {
        switch (level)
        {
            case 2:
                switch (typeOfItem)
                {
                    case 0:
                        randomIncrease = UnityEngine.Random.Range(8, 12);
                        break;
                    case 1:
                        randomIncrease = UnityEngine.Random.Range(7, 10);
                        break;
                    case 2:
                        randomIncrease = UnityEngine.Random.Range(8, 12);
                        break;
                    case 3:
                        randomIncrease = UnityEngine.Random.Range(3, 5);
                        break;
                }
                break;
            case 3:
                switch (typeOfItem)
                {
                    case 0:
                        randomIncrease = UnityEngine.Random.Range(12, 16);
                        break;
                    case 1:
                        randomIncrease = UnityEngine.Random.Range(10, 14);
                        break;
                    case 2:
                        randomIncrease = UnityEngine.Random.Range(12, 16);
                        break;
                    case 3:
                        randomIncrease = UnityEngine.Random.Range(5, 7);
                        break;
                }
                break;
            case 4:
                switch (typeOfItem)
                {
                    case 0:
                        randomIncrease = UnityEngine.Random.Range(16, 21);
                        break;
                    case 1:
                        randomIncrease = UnityEngine.Random.Range(14, 18);
                        break;
                    case 2:
                        randomIncrease = UnityEngine.Random.Range(16, 21);
                        break;
                    case 3:
                        randomIncrease = UnityEngine.Random.Range(7, 9);
                        break;
                }
                break;
            case 5:
                switch (typeOfItem)
                {
                    case 0:
                        randomIncrease = UnityEngine.Random.Range(21, 25);
                        break;
                    case 1:
                        randomIncrease = UnityEngine.Random.Range(18, 21);
                        break;
                    case 2:
                        randomIncrease = UnityEngine.Random.Range(21, 25);
                        break;
                    case 3:
                        randomIncrease = UnityEngine.Random.Range(9, 11);
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// The new jewel takes the incremented CountListJewels as its id and the bag's count before the
    /// add as its index. Its sell price and name come from the type's template. It also goes into
    /// JewelDropsInGamePlay.
    /// </summary>
    private void AddJewelsToList(int typeOfItem, int level)
    {
        GameManager.CountListJewels++;
        Jewels = DataController.GetInfoJewelBytype(typeOfItem);
        InfoJewel add = InfoJewel.Create(GameManager.CountListJewels, typeOfItem, 0, randomIncrease, Jewels.priceSell, Jewels.nameJewel, DataController.JewelBags.Count, level);
        DataController.JewelBags.Add(add);

        DataController.JewelDropsInGamePlay.Add(add);
    }

    /// <summary>
    /// The two source jewels are found by the ids in IdJewelss and removed from the bag. A jewel
    /// sprite picked by the joined type and the source level shows in BoxItem for 0.5 seconds.
    /// </summary>
    public void FinishJoin()
    {
        Jewels0 = DataController.GetJewelByID(GameManager.IdJewelss[0]);
        Jewels1 = DataController.GetJewelByID(GameManager.IdJewelss[1]);
        DataController.JewelBags.Remove(Jewels0);
        DataController.JewelBags.Remove(Jewels1);

        GameObject jewels = Instantiate(jewel, BoxItem.transform.position, Quaternion.identity);
        jewels.GetComponent<tk2dSprite>().SetSprite(GameManager.nameJewel[GameManager.typeJoinJewel[0]][GameManager.levelJoinJewel[0]]);
        jewels.transform.parent = BoxItem.transform;
        
        // The type and level are read here, before CheckBoxJoin resets them to -1.
        RandomInstance(GameManager.typeJoinJewel[0], GameManager.levelJoinJewel[0] + 1);
        AddJewelsToList(GameManager.typeJoinJewel[0], GameManager.levelJoinJewel[0] + 1);

        Destroy(jewels, 0.5f);

        CheckBoxJoin();

        // The jewel panel is re-sorted and rebuilt so it shows the removed and added jewels.
        systemJewel.GetComponent<SystemJewel>().SortPos();
        systemJewel.GetComponent<SystemJewel>().Instance();

        InstanceEff();
    }

    /// <summary>
    /// Empties both join boxes, resets their shared slot data to -1 or 0, and makes them clickable
    /// again.
    /// </summary>
    private void CheckBoxJoin()
    {
        for (int i = 0; i < 2; i++)
        {
            if (BoxItemJoinRight[i].transform.childCount > 0)
            {
                Destroy(BoxItemJoinRight[i].transform.GetChild(0).gameObject);
            }
            GameManager.IdjewelJoin[i] = -1;
            GameManager.IdJewelss[i] = 0;
            GameManager.typeJoinJewel[i] = -1;
            GameManager.levelJoinJewel[i] = -1;

            BoxItemJoinRight[i].GetComponent<Collider2D>().enabled = true;
        }
    }

    /// <summary>
    /// Clears the jewel id and increase of one socket on the selected item. Indices other than 0 to
    /// 2 change nothing.
    /// </summary>
    public void SetDataItem(int indexPos)
    {
        switch (indexPos)
        {
            case 0:
                its.Information.jewel1 = 0;
                its.Information.Increase1 = 0;
                break;
            case 1:
                its.Information.jewel2 = 0;
                its.Information.Increase2 = 0;
                break;
            case 2:
                its.Information.jewel3 = 0;
                its.Information.Increase3 = 0;
                break;
        }
    }

    /// <summary>
    /// A join box that holds a jewel stops taking clicks, and an empty one takes them again.
    /// </summary>
    public void SetBoxJoin()
    {
        for (int i = 0; i < 2; i++)
        {
            if (GameManager.IdjewelJoin[i] != -1)
            {
                BoxItemJoinRight[i].GetComponent<Collider2D>().enabled = false;
            }
            else
            {
                BoxItemJoinRight[i].GetComponent<Collider2D>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Plays the effect at _craftTransform's origin at scale 1 and destroys it when its Spine
    /// animation state reports Complete.
    /// </summary>
    private void InstanceEff()
    {
        GameObject _effectJewel = Instantiate(_eff);
        _effectJewel.transform.parent = _craftTransform;
        _effectJewel.transform.localScale = new Vector3(1f, 1f, 1f);
        _effectJewel.transform.localPosition = Vector3.zero;
        Spine.Unity.SkeletonAnimation anims = _effectJewel.GetComponent<Spine.Unity.SkeletonAnimation>();
        anims.state.Complete += delegate
        {
            Destroy(_effectJewel);
        };
    }
}
