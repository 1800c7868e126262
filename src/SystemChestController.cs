/*
 * Sells chests for gems. Each open handler reads a price by the button's IndexController index and
 * checks GameManager.totalGem against it. It then checks a count of unused bag items and spawns
 * the Bonus prefab, setting its BonusChest item count and chest id. countItem is set only in
 * TinhItem, which OnEnable calls, so the handlers use the count from when the panel was last
 * enabled. When the bag is too full, a notification is spawned and stacked with the others in
 * GameManager.ListNoti. With too few gems, ShopCon flags the gem text.
 */
using UnityEngine;
using DG.Tweening;

public class SystemChestController : MonoBehaviour {

    public GameObject Bonus;
    /// <summary>
    /// Indexed by IndexController.index, so chest buttons must carry indices 0 to 5; priceTenChest
    /// uses the same indices.
    /// </summary>
    private int[] priceOneChest = {20,40,60,100,130,250};
    private int[] priceTenChest = {150,300,500,800,1000,2000};
    public GameObject Notifice;
    private int countItem;
    public ShopController ShopCon;

    void OnEnable()
    {
        // Clearing here means the stacking below only spaces notifications spawned since this
        // panel was enabled.
        GameManager.ListNoti.Clear();
        TinhItem();
    }
    
    void OnclickOpenOneChest(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundbuttonAll();
        int index = uiitem.gameObject.GetComponent<IndexController>().index;
        if (GameManager.totalGem >= priceOneChest[index])
        {
            if (countItem < 40)
            {
                GameManager.totalGem -= priceOneChest[index];
                GameObject Open = Object.Instantiate(Bonus, new Vector3(0, 0, -1), Quaternion.identity);
                // The spawned BonusChest gets the item count (1 here, 10 in the ten-chest handler)
                // and the price index as idChest.
                Open.GetComponent<BonusChest>().numberItem = 1;
                Open.GetComponent<BonusChest>().idChest = index;
            }
            else
            {
                AudioController.Instance.SoundError();
                GameObject noti = Object.Instantiate(Notifice, new Vector3(0, 1.8f, -2), Quaternion.identity);
                GameManager.ListNoti.Add(noti);
                // The newest notification sits at y 1.8 and each older one 0.4 higher: with three,
                // indices 0, 1 and 2 go to 2.6, 2.2 and 1.8.
                for (int i = 0; i < GameManager.ListNoti.Count; i++)
                {
                    GameManager.ListNoti[i].transform.DOMoveY(1.8f + (0.4f * (GameManager.ListNoti.Count - (i + 1))), 0.1f).SetEase(Ease.Linear);
                }
            }
        }
        else
        {
            ShopCon.ChangeColortextGem();
        }
    }

    void OnclickOpenTenChest(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundbuttonAll();
        int index = uiitem.gameObject.GetComponent<IndexController>().index;
        if (GameManager.totalGem >= priceTenChest[index])
        {
            // Ten items are allowed only while at most 30 are unused; at 30 the chest brings the
            // count to 40.
            if (countItem <= 30)
            {
                GameManager.totalGem -= priceTenChest[index];
                GameObject Open = Object.Instantiate(Bonus, new Vector3(0, 0, -1), Quaternion.identity);
                Open.GetComponent<BonusChest>().numberItem = 10;
                Open.GetComponent<BonusChest>().idChest = index;
            }
            else
            {
                GameObject noti = Object.Instantiate(Notifice, new Vector3(0, 1.8f, -2), Quaternion.identity);
                GameManager.ListNoti.Add(noti);
                for (int i = 0; i < GameManager.ListNoti.Count; i++)
                {
                    GameManager.ListNoti[i].transform.DOMoveY(1.8f + (0.4f * (GameManager.ListNoti.Count - (i + 1))), 0.1f).SetEase(Ease.Linear);
                }
            }
        }
        else
        {
            ShopCon.ChangeColortextGem();
        }
    }

    public void TinhItem()
    {
        countItem = 0;
        for (int i = 0; i < DataController.ItemBags.Count; i++)
        {
            if (DataController.ItemBags[i].isUse == 0)
            {
                countItem++;
            }
        }
    }
}
