/*
 * Drives the set shop and creates new random items in the player's bag. On start it counts
 * unequipped items in DataController.ItemBags. A buy click starts one of ten in-app products when
 * fewer than 35 unequipped items exist, and otherwise shows a "bag full" style notice in a stack.
 * AddItemToList builds an item from the base stats for its type, level and color, then rolls a
 * special stat, its percentage and three jewel socket types before adding it to the bag.
 */
using UnityEngine;
using DG.Tweening;

public class SystemSetController : MonoBehaviour {
    /// <summary>
    /// Scratch reference to the base item fetched by AddItemToList.
    /// </summary>
    ItemController itemGet;
    /// <summary>
    /// Number of bag items with isUse 0, computed by TinhItem.
    /// </summary>
    int countItem;
    public GameObject Notifice;
    int randomPercent;
    void Start()
    {
        GameManager.ListNoti.Clear();
        TinhItem();
    }
    void OnClickBuy(tk2dUIItem uiitem)
    {
        // Purchases are only started while fewer than 35 unequipped items are in the bag.
        if (countItem < 35)
        {
            int index = uiitem.gameObject.GetComponent<IndexController>().index;
            // Button indexes 0 to 9 map to the ten set products. Any other index does nothing.
            switch (index)
            {
                case 0:
                    InappController.BuyProductID(InappController._set1);               
                    break;
                case 1:
                    InappController.BuyProductID(InappController._set2);
                    break;
                case 2:
                    InappController.BuyProductID(InappController._set3);
                    break;
                case 3:
                    InappController.BuyProductID(InappController._set4);
                    break;
                case 4:
                    InappController.BuyProductID(InappController._set5);
                    break;
                case 5:
                    InappController.BuyProductID(InappController._set6);
                    break;
                case 6:
                    InappController.BuyProductID(InappController._set7);
                    break;
                case 7:
                    InappController.BuyProductID(InappController._set8);
                    break;
                case 8:
                    InappController.BuyProductID(InappController._set9);
                    break;
                case 9:
                    InappController.BuyProductID(InappController._set10);
                    break;
            }

        }
        else
        {
            GameObject notice = Instantiate(Notifice, new Vector3(0, 1.8f, -2), Quaternion.identity);
            // Restacks every notice: the newest sits at y = 1.8 and each older one 0.4 higher.
            // With three notices, index 0 moves to 2.6, index 1 to 2.2 and index 2 to 1.8.
            GameManager.ListNoti.Add(notice);
            for (int i = 0; i < GameManager.ListNoti.Count; i++)
            {
                GameManager.ListNoti[i].transform.DOMoveY((1.8f + (0.4f * (GameManager.ListNoti.Count - (i + 1)))), 0.1f, false).SetEase(Ease.Linear);
            }
        }
    }
   public void AddItemToList(int type, int levelItem, int color)
    {
        // CountList is incremented first and used as the new item's id.
        GameManager.CountList++;
        // Each socket flips between two jewel types: Random.Range with integer bounds excludes the
        // upper bound, so these return 0 or 1.
        int jewel1 = Random.Range(0, 2);
        int jewel2 = Random.Range(0, 2);
        int jewel3 = Random.Range(0, 2);

        itemGet = DataController.GetInfoItemBytype(type, levelItem, color);
        int numberSpecial;
        // Type 0 rolls a special index from 0 to 7 and other types from 0 to 6, so case 7 below
        // can only happen for type 0.
        if (type == 0)
        {
            numberSpecial = Random.Range(0, 8);
        }
        else
        {
            numberSpecial = Random.Range(0, 7);
        }

        itemGet.Information.numberSpecial = numberSpecial;
        switch (numberSpecial)
        {
            // The upper bounds are exclusive: case 0 gives 3 to 8, case 4 gives 20 to 25, and case
            // 6 gives 10 to 20.
            case 0:
                randomPercent = Random.Range(3, 9);
                break;
            case 1:
                randomPercent = Random.Range(5, 11);
                break;
            case 2:
                randomPercent = Random.Range(2, 7);
                break;
            case 3:
                randomPercent = Random.Range(5, 11);
                break;
            case 4:
                randomPercent = Random.Range(20, 26);
                break;
            case 5:
                randomPercent = Random.Range(10, 16);
                break;
            case 6:
                randomPercent = Random.Range(10, 21);
                break;
            case 7:
                randomPercent = Random.Range(1, 5);
                break;
        }
        itemGet.Information.percentSpecial = randomPercent;
        // Types 0 and 3 choose socket types 1 or 3, and types 1, 2 and 4 choose 0 or 2. Other
        // types keep the socket types from the base item.
        switch (type)
        {
           
            case 0:
                if (jewel1 == 0)
                {
                    itemGet.Information.typejewel1 = 1;
                }
                else
                {
                    itemGet.Information.typejewel1 = 3;
                }
                if (jewel2 == 0)
                {
                    itemGet.Information.typejewel2 = 1;
                }
                else
                {
                    itemGet.Information.typejewel2 = 3;
                }
                if (jewel3 == 0)
                {
                    itemGet.Information.typejewel3 = 1;
                }
                else
                {
                    itemGet.Information.typejewel3 = 3;
                }
                break;
            case 1:
                if (jewel1 == 0)
                {
                    itemGet.Information.typejewel1 = 0;
                }
                else
                {
                    itemGet.Information.typejewel1 = 2;
                }
                if (jewel2 == 0)
                {
                    itemGet.Information.typejewel2 = 0;
                }
                else
                {
                    itemGet.Information.typejewel2 = 2;
                }
                if (jewel3 == 0)
                {
                    itemGet.Information.typejewel3 = 0;
                }
                else
                {
                    itemGet.Information.typejewel3 = 2;
                }
                break;
            case 2:
                if (jewel1 == 0)
                {
                    itemGet.Information.typejewel1 = 0;
                }
                else
                {
                    itemGet.Information.typejewel1 = 2;
                }
                if (jewel2 == 0)
                {
                    itemGet.Information.typejewel2 = 0;
                }
                else
                {
                    itemGet.Information.typejewel2 = 2;
                }
                if (jewel3 == 0)
                {
                    itemGet.Information.typejewel3 = 0;
                }
                else
                {
                    itemGet.Information.typejewel3 = 2;
                }
                break;
            case 3:
                if (jewel1 == 0)
                {
                    itemGet.Information.typejewel1 = 1;
                }
                else
                {
                    itemGet.Information.typejewel1 = 3;
                }
                if (jewel2 == 0)
                {
                    itemGet.Information.typejewel2 = 1;
                }
                else
                {
                    itemGet.Information.typejewel2 = 3;
                }
                if (jewel3 == 0)
                {
                    itemGet.Information.typejewel3 = 1;
                }
                else
                {
                    itemGet.Information.typejewel3 = 3;
                }
                break;
            case 4:
                if (jewel1 == 0)
                {
                    itemGet.Information.typejewel1 = 0;
                }
                else
                {
                    itemGet.Information.typejewel1 = 2;
                }
                if (jewel2 == 0)
                {
                    itemGet.Information.typejewel2 = 0;
                }
                else
                {
                    itemGet.Information.typejewel2 = 2;
                }
                if (jewel3 == 0)
                {
                    itemGet.Information.typejewel3 = 0;
                }
                else
                {
                    itemGet.Information.typejewel3 = 2;
                }
                break;
            
        }
        Info info = Info.Create(itemGet.Information.color, itemGet.Information.levelUpgrade, itemGet.Information.hp, itemGet.Information.attack,
                itemGet.Information.armor, itemGet.Information.crit, itemGet.Information.coinCost, itemGet.Information.priceSell,
                itemGet.Information.levelWear, itemGet.Information.priceUpgrade, itemGet.Information.priceBuy, itemGet.Information.name,
                itemGet.Information.jewel1, itemGet.Information.jewel2, itemGet.Information.jewel3, itemGet.Information.typejewel1,
                itemGet.Information.typejewel2, itemGet.Information.typejewel3, itemGet.Information.numberSpecial, itemGet.Information.percentSpecial,
                itemGet.Information.Increase1, itemGet.Information.Increase2, itemGet.Information.Increase3);

        // The position is the bag count before the Add below, which is the index the new item will
        // have. Its hp, attack and armor come from the base stats.
        ItemController itemAll = ItemController.Create(GameManager.CountList, levelItem, type, info, 0, DataController.ItemBags.Count,
                                                0, 0, itemGet.Information.hp, itemGet.Information.attack, itemGet.Information.armor);
        DataController.ItemBags.Add(itemAll);
    }
    /// <summary>
    /// Only runs from Start here, so countItem is the count from when the panel opened.
    /// </summary>
    public void TinhItem()
    {
        countItem = 0;
        for (int i = 0; i < DataController.ItemBags.Count; i++)
        {
            if (DataController.ItemBags[i].isUse == 0)
                countItem++;
        }
    }
}
