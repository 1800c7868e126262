/*
 * Shows a VIP offer. When enabled before VIP is owned, it counts the unused items and jewels in
 * the bags. The buy button starts the in-app purchase only while those counts allow room;
 * otherwise it stacks an error notice. BuySuccessVip marks VIP owned, grants four level-1 jewels
 * (one per type 0 to 3), one type-5 item, 50000 coins and 100 gems, then switches the panel to its
 * owned view, which OnEnable also shows once VIP is owned.
 */
using UnityEngine;
using System;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class SystemVIP : MonoBehaviour {

    private InfoJewel Jewels;
    private ItemController itemGet;

    private int countItem = 0;
    private int countJewels = 0;

    public GameObject btnBuy;
    public GameObject Bonus;
    public GameObject ImageVip;
    public GameObject textMeshVIP;

    private int randomIncrease;

    private int randomPercent;

    public GameObject Notifice;

    void OnEnable () {
		if (GameManager.key_VIP == 0)
        {
            TinhItem();
            TinhJewel();
        }
        else
        {
            btnBuy.SetActive(false);
            Bonus.SetActive(false);
            ImageVip.transform.localPosition = new Vector3(0, 0, 0);
            textMeshVIP.SetActive(true);
        }
    }

    public void BuySuccessVip() {
        GameManager.key_VIP = 1;
        AddJewelsToList();
        AddItemToList(5, 1, 4);
        btnBuy.SetActive(false);
        Bonus.SetActive(false);
        ImageVip.transform.localPosition = new Vector3(0, 0, 0);
        GameManager.totalCoin += 50000;
        GameManager.totalGem += 100;
        textMeshVIP.SetActive(true);
    }

    private void OnclickBuyVIP() {
        AudioController.Instance.SoundbuttonAll();
        if (GameManager.key_VIP == 0)
        {
            // The counts come from the last OnEnable, not from this click. For example, 39 free
            // items and 26 free jewels still allow the purchase, while 40 items shows the notice.
            if (countItem <= 39 && countJewels <= 26)
            {
                InappController.BuyProductID(InappController._vip);
            }else if (countItem >= 40)
            {
                shownotifice();
            }
            else if (countJewels > 26)
            {
                shownotifice();
            }
        }
    }

    private void AddJewelsToList()
    {
        // Type 0 and type 2 jewels get 5 to 7, type 1 gets 3 to 6 and type 3 gets 1 to 2, since
        // the upper bound is excluded.
        for(int i = 0; i < 4; i++)
        {
            if(i == 0)
            {
                randomIncrease = UnityEngine.Random.Range(5, 8);
            }else if(i == 1)
            {
                randomIncrease = UnityEngine.Random.Range(3, 7);
            }
            else if (i == 2)
            {
                randomIncrease = UnityEngine.Random.Range(5, 8);
            }
            else if (i == 3)
            {
                randomIncrease = UnityEngine.Random.Range(1, 3);
            }

            GameManager.CountListJewels++;

            Jewels = DataController.GetInfoJewelBytype(i);

            InfoJewel add = InfoJewel.Create(GameManager.CountListJewels, i, 0, randomIncrease, Jewels.priceSell, Jewels.nameJewel, DataController.JewelBags.Count, 1);
            DataController.JewelBags.Add(add);
        }
    }

    private void AddItemToList(int type, int levelItem, int color)
    {
        GameManager.CountList++;

        itemGet = DataController.GetInfoItemBytype(type, levelItem, color);

        // Integer Range(0, 7) yields 0 to 6. For example, special 4 gets a percent of 20 to 25.
        int numberSpecial = UnityEngine.Random.Range(0, 7);
        itemGet.Information.numberSpecial = numberSpecial;
        switch (numberSpecial)
        {
            case 0:
                randomPercent = UnityEngine.Random.Range(3, 9);
                break;
            case 1:
                randomPercent = UnityEngine.Random.Range(5, 11);
                break;
            case 2:
                randomPercent = UnityEngine.Random.Range(2, 7);
                break;
            case 3:
                randomPercent = UnityEngine.Random.Range(5, 11);
                break;
            case 4:
                randomPercent = UnityEngine.Random.Range(20, 26);
                break;
            case 5:
                randomPercent = UnityEngine.Random.Range(10, 21);
                break;
            case 6:
                randomPercent = UnityEngine.Random.Range(10, 21);
                break;
            case 7:
                randomPercent = UnityEngine.Random.Range(1, 5);
                break;
        }
        itemGet.Information.percentSpecial = randomPercent;
        // The new bag entry gets its own Info, built field by field from the template and
        // including the special just written onto it.
        Info infonew = Info.Create(itemGet.Information.color, itemGet.Information.levelUpgrade, itemGet.Information.hp, itemGet.Information.attack, itemGet.Information.armor, itemGet.Information.crit, itemGet.Information.coinCost, itemGet.Information.priceSell, itemGet.Information.levelWear, itemGet.Information.priceUpgrade, itemGet.Information.priceBuy, itemGet.Information.name, itemGet.Information.jewel1, itemGet.Information.jewel2, itemGet.Information.jewel3, itemGet.Information.typejewel1, itemGet.Information.typejewel2, itemGet.Information.typejewel3, itemGet.Information.numberSpecial, itemGet.Information.percentSpecial, itemGet.Information.Increase1, itemGet.Information.Increase2, itemGet.Information.Increase3);

        // The id is the incremented CountList, and the bag index is the bag's count before the
        // add. The template's hp, attack and armor are passed alongside.
        ItemController add = ItemController.Create(GameManager.CountList, levelItem, type, infonew, 0, DataController.ItemBags.Count, 0, 0, itemGet.Information.hp, itemGet.Information.attack, itemGet.Information.armor);
        DataController.ItemBags.Add(add);
    }

    private void TinhItem()
    {
        countItem = 0;
        for(int i = 0; i < DataController.ItemBags.Count; i++)
        {
            if(DataController.ItemBags[i].isUse == 0)
            {
                countItem++;
            }
        }
    }

    private void TinhJewel()
    {
        countJewels = 0;
        for (int i = 0; i < DataController.JewelBags.Count; i++)
        {
            if (DataController.JewelBags[i].isUse == 0)
            {
                countJewels++;
            }
        }
    }

    private void shownotifice()
    {
        AudioController.Instance.SoundError();
        // Each new notice starts at y 1.8, and every listed notice is moved so the newest sits
        // lowest. With three notices the oldest goes to 2.6, the middle to 2.2 and the newest to
        // 1.8.
        GameObject noti = Instantiate(Notifice, new Vector3(0, 1.8f, -2), Quaternion.identity);
        GameManager.ListNoti.Add(noti);
        for (int i = 0; i < GameManager.ListNoti.Count; i++)
        {
            GameManager.ListNoti[i].transform.DOMoveY((1.8f + 0.4f * (GameManager.ListNoti.Count - (i + 1))), 0.1f).SetEase(Ease.Linear);
        }
    }
}
