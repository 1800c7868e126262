/*
 * Runs a 28-slot daily reward board. Start counts unused bag items and jewels, sets each slot's
 * claim button and received marker from GameManager.BonusDailyRewards, and scales the board in.
 * GetBonus reads the clicked slot's index and grants coins, gems, one generated item or four
 * jewels. Coin and gem slots always pay out. Item and jewel slots first compare the counts cached
 * by TinhItem and TinhJewel with a bag limit, and show a stacked popup instead when the bag is
 * full. CheckButton records a claim by flipping the slot's visuals and incrementing its shared
 * flag.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using UnityEngine;

public class DailyRewards : MonoBehaviour
{
    /// <summary>
    /// Template returned by DataController.GetInfoItemBytype; AddItemToList writes rolled values
    /// onto its Information and then copies every field into a new Info.
    /// </summary>
    private ItemController itemGet;
    /// <summary>
    /// Per-type jewel template, read only for priceSell and nameJewel when a jewel is built.
    /// </summary>
    private InfoJewel Jewels;
    /// <summary>
    /// Number of ItemBags entries whose isUse is 0. It is recomputed by TinhItem at Start and after
    /// every item grant, and compared against 40 before an item slot pays out.
    /// </summary>
    private int countItem;
    /// <summary>
    /// Number of JewelBags entries whose isUse is 0, set by TinhJewel, which only Start calls; slot
    /// 4 compares it against 26.
    /// </summary>
    private int countJewels;
    /// <summary>
    /// Bonus percent rolled for the chosen numberSpecial and written to percentSpecial.
    /// </summary>
    private int randomPercent;
    public int _time;
    /// <summary>
    /// Per-jewel increase roll passed to InfoJewel.Create.
    /// </summary>
    private int randomIncrease;

    /// <summary>
    /// Popup prefab that ShowNotifice instantiates when a bag limit blocks a claim.
    /// </summary>
    public GameObject Notifice;
    /// <summary>
    /// Claim buttons indexed by slot 0–27; Start touches all 28, so this and received need at least
    /// 28 entries.
    /// </summary>
    public GameObject[] btnGet;
    public GameObject[] received;

    public GameObject Board;

    // Use this for initialization
    void Start()
    {
        // ShowNotifice stacks popups by their position in this shared list, so clearing it makes
        // this board's first popup start at the base height.
        GameManager.ListNoti.Clear();
        // Both counts must be ready before any GetBonus capacity check runs.
        TinhItem();
        TinhJewel();
        // The bound 28 matches switch cases 0–27, so BonusDailyRewards must also hold at least 28
        // values.
        for (int i = 0; i < 28; i++)
        {
            // A flag of 0 means claimable: the button shows and the received marker is hidden.
            if (GameManager.BonusDailyRewards[i] == 0)
            {
                btnGet[i].SetActive(true);
                received[i].SetActive(false);
            }
            else if (GameManager.BonusDailyRewards[i] == 1)
            {
                btnGet[i].SetActive(false);
                received[i].SetActive(true);
            }
            else
            {
                // Any other flag value, such as 2 or a negative number, hides both objects so the
                // slot can be neither claimed nor shown as received.
                btnGet[i].SetActive(false);
                received[i].SetActive(false);
            }
        }
        // Tweens the board to scale 1 over one second with an OutBack overshoot.
        Board.transform.DOScale(1, 1f).SetEase(Ease.OutBack);
    }
    void OnclickClose()
    {
        AudioController.Instance.SoundbuttonAll();
        // Destroys the whole board object along with this component; the shared GameManager and
        // DataController state it changed remains.
        Destroy(this.gameObject);
    }
    /// <summary>
    /// Handles a slot click. An index outside 0–27 reaches default and grants nothing, and a
    /// blocked item or jewel claim leaves the slot unclaimed so it can be tried again.
    /// </summary>
    void GetBonus(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundbuttonAll();
        // The slot number comes from the IndexController on the clicked object, so each button's
        // index must match its position in btnGet and received.
        int i = uiitem.gameObject.GetComponent<IndexController>().index;
        switch (i)
        {
            case 0:
                // The totals are ObscuredInt, so the bonus is cast to ObscuredInt before the
                // addition.
                GameManager.totalCoin = GameManager.totalCoin + (ObscuredInt)10000;
                CheckButton(i);
                break;
            case 1:
                GameManager.totalGem = GameManager.totalGem + (ObscuredInt)100;
                CheckButton(i);
                break;
            case 2:
                GameManager.totalCoin = GameManager.totalCoin + (ObscuredInt)20000;
                CheckButton(i);
                break;
            case 3:
                GameManager.totalGem = GameManager.totalGem + (ObscuredInt)200;
                CheckButton(i);
                break;
            case 4:
                // Four jewels are added at once, so the bag can exceed 26: with 25 unused jewels
                // the claim succeeds and leaves 29.
                if (countJewels < 26)
                {
                    // Adds the jewels before CheckButton, so the flag only changes when the grant
                    // has happened.
                    AddJewelsToList();
                    CheckButton(i);
                }
                else
                    ShowNotifice();
                break;
            case 5:
                // Example: with 39 unused items this claim succeeds. TinhItem then gives 40, and
                // the next item slot shows the popup instead.
                if (countItem < 40)
                {
                    // Arguments are type, levelItem and color; every call in this file passes
                    // color 4.
                    AddItemToList(0, 5, 4);
                    CheckButton(i);
                    // Refreshes countItem after the grant so the next item slot checks the new
                    // total.
                    TinhItem();
                }
                else
                    ShowNotifice();
                break;
            case 6:
                if (countItem < 40)
                {
                    AddItemToList(5, 2, 4);
                    CheckButton(i);
                    TinhItem();
                }
                else
                    ShowNotifice();
                break;
                case 7:
                GameManager.totalCoin = GameManager.totalCoin + (ObscuredInt)50000;
                CheckButton(i);
                break;
            case 8:
                GameManager.totalGem = GameManager.totalGem + (ObscuredInt)400;
                CheckButton(i);
                break;
            case 9:
                GameManager.totalCoin = GameManager.totalCoin + (ObscuredInt)100000;
                CheckButton(i);
                break;
            case 10:
                GameManager.totalGem = GameManager.totalGem + (ObscuredInt)600;
                CheckButton(i);
                break;
            case 11:
                if (countItem < 40)
                {
                    AddItemToList(1, 12, 4);
                    CheckButton(i);
                    TinhItem();
                }
                else
                    ShowNotifice();
                break;
            case 12:
                if (countItem < 40)
                {
                    AddItemToList(0, 7, 4);
                    CheckButton(i);
                    TinhItem();
                }
                else
                    ShowNotifice();
                break;
            case 13:
                if (countItem < 40)
                {
                    AddItemToList(5, 3, 4);
                    CheckButton(i);
                    TinhItem();
                }
                else
                    ShowNotifice();
                break;
            case 14:
                GameManager.totalCoin = GameManager.totalCoin + (ObscuredInt)200000;
                CheckButton(i);
                break;
            case 15:
                GameManager.totalGem = GameManager.totalGem + (ObscuredInt)800;
                CheckButton(i);
                break;
            case 16:
                GameManager.totalCoin = GameManager.totalCoin + (ObscuredInt)300000;
                CheckButton(i);
                break;
            case 17:
                GameManager.totalGem = GameManager.totalGem + (ObscuredInt)1000;
                CheckButton(i);
                break;
            case 18:
                if (countItem < 40)
                {
                    AddItemToList(2, 13, 4);
                    CheckButton(i);
                    TinhItem();
                }
                else
                    ShowNotifice();
                break;
            case 19:
                if (countItem < 40)
                {
                    AddItemToList(0, 8, 4);
                    CheckButton(i);
                    TinhItem();
                }
                else
                    ShowNotifice();
                break;
            case 20:
                if (countItem < 40)
                {
                    AddItemToList(5, 4, 4);
                    CheckButton(i);
                    TinhItem();
                }
                else
                    ShowNotifice();
                break;
            case 21:
                GameManager.totalCoin = GameManager.totalCoin + (ObscuredInt)500000;
                CheckButton(i);
                break;
            case 22:
                GameManager.totalGem = GameManager.totalGem + (ObscuredInt)1200;
                CheckButton(i);
                break;
            case 23:
                GameManager.totalCoin = GameManager.totalCoin + (ObscuredInt)800000;
                CheckButton(i);
                break;
            case 24:
                GameManager.totalGem = GameManager.totalGem + (ObscuredInt)1500;
                CheckButton(i);
                break;
            case 25:
                if (countItem < 40)
                {
                    AddItemToList(3, 16, 4);
                    CheckButton(i);
                    TinhItem();
                }
                else
                    ShowNotifice();
                break;
            case 26:
                if (countItem < 40)
                {
                    AddItemToList(0, 9, 4);
                    CheckButton(i);
                    TinhItem();
                }
                else
                    ShowNotifice();
                break;
            case 27:
                if (countItem < 40)
                {
                    AddItemToList(5, 5, 4);
                    CheckButton(i);
                    TinhItem();
                }
                else
                    ShowNotifice();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Builds one item in steps: fetch the template, roll the special index and its percent, roll
    /// three jewel socket types, copy everything into a fresh Info, then append a new
    /// ItemController to ItemBags.
    /// </summary>
    public void AddItemToList(int type, int levelItem, int color)
    {
        // CountList is incremented first because its new value becomes the item's id in
        // ItemController.Create.
        GameManager.CountList++;
        int typejewel1 = 0, typejewel2 = 0, typejewel3 = 0;
        // Integer Random.Range excludes its maximum, so each of these three rolls is 0 or 1.
        int randomjewelSpecial = Random.Range(0, 2);
        int randomjewelSpecial1 = Random.Range(0, 2);
        int randomjewelSpecial2 = Random.Range(0, 2);
        itemGet = DataController.GetInfoItemBytype(type, levelItem, color);
        int numberSpecial;
        //Get Special
        if (type == 0)
        {
            numberSpecial = Random.Range(0, 8);
        }
        else
        {
            numberSpecial = Random.Range(0, 7);
        }
        itemGet.Information.numberSpecial = numberSpecial;
        //Get percentSpecial
        switch (numberSpecial)
        {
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
            default:
                break;
        }
        itemGet.Information.percentSpecial = randomPercent;
        // Types 0 and 3 pick each socket type from 1 or 3, and types 1, 2 and 4 pick from 0 or 2.
        // Example: rolls 0, 1, 1 on type 0 give 1, 3, 3. Any other type writes nothing, so the
        // template's socket types are kept.
        switch (type)
        {
            case 0:
                if (randomjewelSpecial == 0)
                {
                    typejewel1 = 1;
                }
                else
                {
                    typejewel1 = 3;
                }
                if (randomjewelSpecial1 == 0)
                {
                    typejewel2 = 1;
                }
                else
                {
                    typejewel2 = 3;
                }
                if (randomjewelSpecial2 == 0)
                {
                    typejewel3 = 1;
                }
                else
                {
                    typejewel3 = 3;
                }
                itemGet.Information.typejewel1 = typejewel1;
                itemGet.Information.typejewel2 = typejewel2;
                itemGet.Information.typejewel3 = typejewel3;
                break;
            case 1:
                if (randomjewelSpecial == 0)
                {
                    typejewel1 = 0;
                }
                else
                {
                    typejewel1 = 2;
                }
                if (randomjewelSpecial1 == 0)
                {
                    typejewel2 = 0;
                }
                else
                {
                    typejewel2 = 2;
                }
                if (randomjewelSpecial2 == 0)
                {
                    typejewel3 = 0;
                }
                else
                {
                    typejewel3 = 2;
                }
                itemGet.Information.typejewel1 = typejewel1;
                itemGet.Information.typejewel2 = typejewel2;
                itemGet.Information.typejewel3 = typejewel3;
                break;
            case 2:
                if (randomjewelSpecial == 0)
                {
                    typejewel1 = 0;
                }
                else
                {
                    typejewel1 = 2;
                }
                if (randomjewelSpecial1 == 0)
                {
                    typejewel2 = 0;
                }
                else
                {
                    typejewel2 = 2;
                }
                if (randomjewelSpecial2 == 0)
                {
                    typejewel3 = 0;
                }
                else
                {
                    typejewel3 = 2;
                }
                itemGet.Information.typejewel1 = typejewel1;
                itemGet.Information.typejewel2 = typejewel2;
                itemGet.Information.typejewel3 = typejewel3;
                break;
            case 3:
                if (randomjewelSpecial == 0)
                {
                    typejewel1 = 1;
                }
                else
                {
                    typejewel1 = 3;
                }
                if (randomjewelSpecial1 == 0)
                {
                    typejewel2 = 1;
                }
                else
                {
                    typejewel2 = 3;
                }
                if (randomjewelSpecial2 == 0)
                {
                    typejewel3 = 1;
                }
                else
                {
                    typejewel3 = 3;
                }
                itemGet.Information.typejewel1 = typejewel1;
                itemGet.Information.typejewel2 = typejewel2;
                itemGet.Information.typejewel3 = typejewel3;
                break;
            case 4:
                if (randomjewelSpecial == 0)
                {
                    typejewel1 = 0;
                }
                else
                {
                    typejewel1 = 2;
                }
                if (randomjewelSpecial1 == 0)
                {
                    typejewel2 = 0;
                }
                else
                {
                    typejewel2 = 2;
                }
                if (randomjewelSpecial2 == 0)
                {
                    typejewel3 = 0;
                }
                else
                {
                    typejewel3 = 2;
                }
                itemGet.Information.typejewel1 = typejewel1;
                itemGet.Information.typejewel2 = typejewel2;
                itemGet.Information.typejewel3 = typejewel3;
                break;
            default:
                break;
        }
        // Copies every template field, including the rolled special and socket values, into a new
        // Info object.
        Info infoItem = Info.Create(itemGet.Information.color, itemGet.Information.levelUpgrade, itemGet.Information.hp, itemGet.Information.attack, itemGet.Information.armor,
            itemGet.Information.crit, itemGet.Information.coinCost, itemGet.Information.priceSell, itemGet.Information.levelWear, itemGet.Information.priceUpgrade, itemGet.Information.priceBuy,
             itemGet.Information.name, itemGet.Information.jewel1, itemGet.Information.jewel2, itemGet.Information.jewel3, itemGet.Information.typejewel1, itemGet.Information.typejewel2,
              itemGet.Information.typejewel3, itemGet.Information.numberSpecial, itemGet.Information.percentSpecial, itemGet.Information.Increase1, itemGet.Information.Increase2, itemGet.Information.Increase3);
        // ItemBags.Count is read before Add, so the value passed equals the index the new item
        // lands at. The template's hp, attack and armor are passed again as the last three
        // arguments.
        ItemController item = ItemController.Create(GameManager.CountList, levelItem, type, infoItem, 0, DataController.ItemBags.Count, 0, 0, itemGet.Information.hp, itemGet.Information.attack, itemGet.Information.armor);
        DataController.ItemBags.Add(item);
    }
    /// <summary>
    /// Counts ItemBags entries with isUse equal to 0; entries with any other isUse value do not
    /// count toward the limit of 40.
    /// </summary>
    void TinhItem()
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
    /// <summary>
    /// Same count over JewelBags, used only by slot 4's limit of 26.
    /// </summary>
    void TinhJewel()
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
    /// <summary>
    /// Adds one popup and restacks all of them: the newest sits at y 1.8 and each older one 0.4
    /// higher per newer entry.
    /// </summary>
    void ShowNotifice()
    {
        #region "Show popup limit"
        // Spawns at the base height of 1.8, which is where the newest popup ends its tween.
        GameObject noti = Instantiate(Notifice, new Vector3(0f, 1.8f, -2f), Quaternion.identity);
        GameManager.ListNoti.Add(noti);
        for (int i = 0; i < GameManager.ListNoti.Count; i++)
        {
            // Example with three popups: index 0 moves to 2.6, index 1 to 2.2 and index 2 stays at
            // 1.8. Each move takes 0.1 seconds with linear easing.
            GameManager.ListNoti[i].transform.DOMoveY(1.8f + 0.4f * (GameManager.ListNoti.Count - (i + 1)), 0.1f).SetEase(Ease.Linear);
        }
        #endregion
    }
    /// <summary>
    /// Hides the slot's button so it cannot be clicked again on this board, and shows its received
    /// marker.
    /// </summary>
    void CheckButton(int id)
    {
        btnGet[id].SetActive(false);
        received[id].SetActive(true);
        // Incrementing the flag turns 0 into 1, the value Start shows as received; a flag already
        // above 0 would move past 1 into the state Start hides entirely.
        GameManager.BonusDailyRewards[id]++;
    }
    /// <summary>
    /// Adds one jewel of each type 0–3. Because Random.Range excludes its maximum, the increase is
    /// 5–7 for types 0 and 2, 3–6 for type 1 and 1–2 for type 3.
    /// </summary>
    void AddJewelsToList()
    {
        for (int i = 0; i < 4; i++)
        {
            if (i == 0)
                randomIncrease = Random.Range(5, 8);
            else if (i == 1)
                randomIncrease = Random.Range(3, 7);
            else if (i == 2)
                randomIncrease = Random.Range(5, 8);
            else if (i == 3)
                randomIncrease = Random.Range(1, 3);
            // CountListJewels is incremented before Create so each jewel gets a new id.
            GameManager.CountListJewels++;
            Jewels = DataController.GetInfoJewelBytype(i);
            // JewelBags.Count is read before Add, so the value passed equals the index the jewel
            // lands at.
            InfoJewel infoJewel = InfoJewel.Create(GameManager.CountListJewels, i, 0, randomIncrease, Jewels.priceSell, Jewels.nameJewel, DataController.JewelBags.Count, 1);
            DataController.JewelBags.Add(infoJewel);
        }
    }
}
