/*
 * Runs a five-slot item shop whose current offer is kept in DataController.ItemRefresh across
 * panel openings. Slots are either rolled fresh or rebuilt from that list. A roll picks a type,
 * then three candidate levels from GameManager.lvPlayer, then a color and a weighted level, and
 * looks the item up through DataController.GetInfoItemBytype. A refresh is free once 14400 seconds
 * have passed since the time stored in GameManager.TimeRefreshItem on the day in
 * GameManager.DayRefreshItem, shown by a DOTween countdown; otherwise it costs 20 gems. Buying
 * charges gems for color 4 and coins otherwise, marks the slot sold, and adds a newly built item
 * to DataController.ItemBags.
 */
using UnityEngine;
using DG.Tweening;
using System;
public class SystemItemController : MonoBehaviour {

    /// <summary>
    /// Prefab spawned into each slot; its ItemRefresh component gets the slot's type, level and
    /// color.
    /// </summary>
    public GameObject ItemRf;
    private int randomType;
    private int randomLevelID;
    private int randomColor;
    private GameObject itemBN;
    /// <summary>
    /// Five slot anchors, each holding at most one spawned item as its first child; btnBuy,
    /// soldOut, Imageresource and TexhmeshPirce use the same slot numbers.
    /// </summary>
    public GameObject[] PosItemRefresh;
    /// <summary>
    /// Three candidate level ids written by checkIdChest and picked from by getLevelId with weights
    /// of 50, 30 and 20 percent.
    /// </summary>
    private int[] arraynumberRandom = new int[3];
    private ItemController itemGet;
    private ItemController itemBuy;
    /// <summary>
    /// Slot index of the latest purchase; AddItemToList reads it, so it must be set before that
    /// call.
    /// </summary>
    private int idBuy;
    private int countItem;
    public GameObject Notifice;
    public GameObject[] btnBuy;
    public GameObject[] soldOut;
    public tk2dSprite[] Imageresource;
    public tk2dTextMesh[] TexhmeshPirce;
    private int randomPercent;
    public ShopController ShopCon;
    public tk2dTextMesh _textNotiTime;
    public GameObject _labelCost;
    public GameObject _labelFree;
    /// <summary>
    /// Countdown to the next free refresh; CheckTimeNow kills it before starting another.
    /// </summary>
    private DG.Tweening.Tween _countDownTime; 
    /// <summary>
    /// Four hours in seconds.
    /// </summary>
    private int _timeFreeRefresh = 14400;
    private int _timeCoutdownlocal;// value second;
    private int _timeCoutdownlocalShow;// value second;
    /// <summary>
    /// Onclickrefresh reads this to choose between the free path and the 20-gem path.
    /// </summary>
    private bool isFree;

    void OnEnable()
    {
        CheckTimeNow();
    }

    /// <summary>
    /// Works with seconds since midnight rather than full timestamps, which is why the day of year
    /// is compared as well.
    /// </summary>
    private void CheckTimeNow()
    {
        // Stops any running countdown so two tweens never write _timeCoutdownlocalShow at once
        // when the panel is re-enabled or refreshed.
        _countDownTime.Kill();
        // Example: refreshed at 36000 (10:00) and now 43200 (12:00) on the same day gives 7200
        // elapsed and 7200 seconds left to show.
        _timeCoutdownlocal = (int)((DateTime.Now.TimeOfDay.TotalSeconds - GameManager.TimeRefreshItem));
        _timeCoutdownlocalShow = _timeFreeRefresh - _timeCoutdownlocal;
        // Any one of three conditions makes the refresh free: the clock is at or before the stored
        // second of day, 14400 seconds have passed, or the day of year differs.
        if (DateTime.Now.TimeOfDay.TotalSeconds <= GameManager.TimeRefreshItem || _timeCoutdownlocal >= _timeFreeRefresh || DateTime.Now.DayOfYear != GameManager.DayRefreshItem)
        {
            if (Application.systemLanguage == SystemLanguage.Vietnamese)
            {
                _textNotiTime.text = "Miễn phí";
            }
            else {
                _textNotiTime.text = "Free Refresh Items";
            }
            _labelCost.SetActive(false);
            _labelFree.SetActive(true);
            isFree = true;
        }
        else
        {
            if (_timeCoutdownlocalShow > 0)
            {
                isFree = false;
                // Tweens the remaining seconds to 0 linearly over that many seconds, so the int
                // drops about once a second; UpdateTime redraws on each update and
                // CompleteCoutDown switches to the free state at the end.
                _countDownTime = DOTween.To(() => _timeCoutdownlocalShow, x => _timeCoutdownlocalShow = x, 0, _timeCoutdownlocalShow).OnComplete(CompleteCoutDown).OnUpdate(UpdateTime).SetEase(Ease.Linear);
            }
        }
    }

    /// <summary>
    /// Puts the panel in the same free state as the free branch of CheckTimeNow once the countdown
    /// reaches 0.
    /// </summary>
    private void CompleteCoutDown()
    {
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            _textNotiTime.text = "Miễn phí";
        }
        else
        {
            _textNotiTime.text = "Free Refresh Items";
        }
        _labelCost.SetActive(false);
        _labelFree.SetActive(true);
        isFree = true;
    }

    private void UpdateTime()
    {
        // Splits the remaining seconds into h, phut and giay without zero padding: 7265 gives 2, 1
        // and 5, shown as 2:1:5.
        int h = _timeCoutdownlocalShow / 3600;
        int phut = (_timeCoutdownlocalShow- h *3600) / 60;
        int giay = _timeCoutdownlocalShow - (h * 3600) - (phut * 60);
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            _textNotiTime.text = "Miễn phí sau " + h + ":" + phut + ":" + giay;
        }
        else
        {
            _textNotiTime.text = "Free Refresh in " + h + ":" + phut + ":" + giay;
        }
        // Labels and isFree are rewritten on every update, so the cost label stays on for the
        // whole countdown.
        _labelCost.SetActive(true);
        _labelFree.SetActive(false);
        isFree = false;
    }

    void Start()
    {
        // Starts an empty notification stack for this panel.
        GameManager.ListNoti.Clear();
        // When checkItemRefresh is 0 a new offer is rolled and the counter raised; otherwise the
        // saved offer in DataController.ItemRefresh is rebuilt, which needs at least five entries.
        if (GameManager.checkItemRefresh == 0)
        {
            InstanceItemBonusSLL();
            GameManager.checkItemRefresh = GameManager.checkItemRefresh + 1;
        }
        else
        {
            for (int i = 0; i < 5; i++)
            {
                itemBN = Instantiate(ItemRf, PosItemRefresh[i].transform.position, Quaternion.identity);
                itemBN.transform.parent = PosItemRefresh[i].transform;
                itemBN.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
                itemBN.GetComponent<ItemRefresh>().typesItem = DataController.ItemRefresh[i].typeOfItem;
                itemBN.GetComponent<ItemRefresh>().levelItem = DataController.ItemRefresh[i].levelID;
                itemBN.GetComponent<ItemRefresh>().numbercolor = DataController.ItemRefresh[i].Information.color;
                // Color 4 items are priced in gems and the rest in coins, matching the currency
                // OnclickBuyItem charges.
                if (DataController.ItemRefresh[i].Information.color == 4)
                {
                    Imageresource[i].SetSprite("gem2");
                }
                else
                {
                    Imageresource[i].SetSprite("Coin");
                }
                // The shown price comes from a new lookup by the stored type, level and color.
                itemGet = DataController.GetInfoItemBytype(DataController.ItemRefresh[i].typeOfItem, DataController.ItemRefresh[i].levelID, DataController.ItemRefresh[i].Information.color);
                TexhmeshPirce[i].text = itemGet.Information.priceBuy.ToString();
                TexhmeshPirce[i].Commit();
                // A sold slot keeps its item but gets a button at 0.55 alpha with its collider
                // off, so it cannot be clicked again.
                if (DataController.ItemRefresh[i].soldOut == 1)// hien thi item da mua
                {
                    soldOut[i].SetActive(true);
                    btnBuy[i].GetComponent<Collider>().enabled = false;
                    btnBuy[i].GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.55f);
                }
            }
        }
    }

    /// <summary>
    /// Replaces the whole offer. It empties DataController.ItemRefresh, clears each slot and its
    /// sold state, then rolls five items and appends them in slot order, so list index equals slot
    /// index.
    /// </summary>
    private void InstanceItemBonusSLL()
    {
        DataController.ItemRefresh.Clear();
        for (int j = 0; j < 5; j++)// clear Shop
        {

            if (PosItemRefresh[j].transform.childCount > 0)
            {
                // Destroy takes effect at the end of the frame, so the old child is still index 0
                // when the new item is parented after it.
                Destroy(PosItemRefresh[j].transform.GetChild(0).gameObject);
            }
            soldOut[j].SetActive(false);
            btnBuy[j].GetComponent<Collider>().enabled = true;
            btnBuy[j].GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1f);

        }
        
        for(int i = 0; i < 5; i++)
        {
            // Order matters: checkIdChest fills arraynumberRandom for the type from getType, and
            // getLevelId picks from that array, so swapping these calls would use the previous
            // slot's levels.
            getType();
            checkIdChest();
            getColorRandom();
            getLevelId();
            itemBN = Instantiate(ItemRf, PosItemRefresh[i].transform.position, Quaternion.identity);
            itemBN.transform.parent = PosItemRefresh[i].transform;
            itemBN.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
            itemBN.GetComponent<ItemRefresh>().typesItem = randomType;
            itemBN.GetComponent<ItemRefresh>().levelItem = randomLevelID;            
            itemBN.GetComponent<ItemRefresh>().numbercolor = randomColor;
            if (randomColor == 4)
            {
                Imageresource[i].SetSprite("gem2");
            }
            else
            {
                Imageresource[i].SetSprite("Coin");
            }
            itemGet = DataController.GetInfoItemBytype(randomType, randomLevelID, randomColor);
            TexhmeshPirce[i].text = itemGet.Information.priceBuy.ToString();
            TexhmeshPirce[i].Commit();
            // These entries are what OnclickBuyItem later charges for and marks sold.
            DataController.ItemRefresh.Add(itemGet);
        }
    }

    private void getType()
    {
        // Range(0, 15) gives 0 to 14, so type 0 has a 2 in 15 chance; otherwise Range(1, 5) gives
        // types 1 to 4, each with 13 in 60.
        int ran1 = UnityEngine.Random.Range(0, 15);
        if (ran1 < 2)
        {
            randomType = 0;
        }
        else
        {
            randomType = UnityEngine.Random.Range(1, 5);
        }
    }

    private void getColorRandom()
    {
        // Maps 0 to 99 onto colors: 0 to 54 give 1 (55 percent), 55 to 79 give 2 (25), 80 to 96
        // give 3 (17) and 97 to 99 give 4 (3), the gem-priced color.
        int ran = UnityEngine.Random.Range(0, 100);

        if (ran < 10)
        {
            randomColor = 1;
        }
        else
        {
            if (ran >= 10 && ran < 55)
            {
                randomColor = 1;
            }
            else
            {
                if (ran >= 55 && ran < 80)
                {
                    randomColor = 2;
                }
                else
                {
                    if (ran >= 80 && ran < 97)
                    {
                        randomColor = 3;
                    }
                    else
                    {
                        if (ran >= 97 && ran < 100)
                        {
                            randomColor = 4;
                        }
                    }
                }
            }
        }
    }

    void Onclickrefresh()
    {
        AudioController.Instance.SoundbuttonAll();
        // A free refresh stores today's day and second of day, so CheckTimeNow then sees 0 elapsed
        // and restarts a 14400-second countdown.
        if (isFree)
        {
            GameManager.DayRefreshItem = DateTime.Now.DayOfYear;
            GameManager.TimeRefreshItem = (int)DateTime.Now.TimeOfDay.TotalSeconds;
            InstanceItemBonusSLL();
            CheckTimeNow();
        }
        else
        {
            // A paid refresh leaves the stored time and the running countdown as they are.
            if (GameManager.totalGem >= 20)
            {
                GameManager.totalGem -= 20;
                InstanceItemBonusSLL();
            }
            else
            {
                ShopCon.ChangeColortextGem();
            }
        }
    }

    private void getLevelId()
    {
        // 0 to 4 pick the first candidate, 5 to 7 the second and 8 or 9 the third, giving 50, 30
        // and 20 percent.
        int rand = UnityEngine.Random.Range(0, 10);
        if (rand < 5)
        {
            randomLevelID = arraynumberRandom[0];
        }
        else
        {
            if (rand >= 5 && rand < 8)
            {
                randomLevelID = arraynumberRandom[1];
            }
            else   
            {
                randomLevelID = arraynumberRandom[2];
            }
        }
    }

    /// <summary>
    /// Fills the three candidate levels from GameManager.lvPlayer bands, with one table for types 1
    /// to 4 and another for type 0, so getType must run first.
    /// </summary>
    private void checkIdChest()
    {
        if(randomType != 0)
        {

            // Example: lvPlayer 10 with type 2 falls in the 8 to 11 band and gives {3, 4, 5}, so
            // level 3 comes half the time, 4 at 30 percent and 5 at 20.
            if (GameManager.lvPlayer < 5)
            {
                arraynumberRandom[0] = 1;
                arraynumberRandom[1] = 2;
                arraynumberRandom[2] = 2;
            }
            else
            {
                if (GameManager.lvPlayer >= 5 && GameManager.lvPlayer < 8)
                {
                    arraynumberRandom[0] = 2;
                    arraynumberRandom[1] = 3;
                    arraynumberRandom[2] = 4;
                }
                else
                {
                    if (GameManager.lvPlayer >= 8 && GameManager.lvPlayer < 12)
                    {
                        arraynumberRandom[0] = 3;
                        arraynumberRandom[1] = 4;
                        arraynumberRandom[2] = 5;
                    }
                    else
                    {
                        if (GameManager.lvPlayer >= 12 && GameManager.lvPlayer < 16)
                        {
                            arraynumberRandom[0] = 4;
                            arraynumberRandom[1] = 5;
                            arraynumberRandom[2] = 6;
                        }
                        else
                        {
                            if (GameManager.lvPlayer >= 16 && GameManager.lvPlayer < 20)
                            {
                                arraynumberRandom[0] = 5;
                                arraynumberRandom[1] = 6;
                                arraynumberRandom[2] = 6;
                            }
                            else
                            {
                                if (GameManager.lvPlayer >= 20 && GameManager.lvPlayer < 24)
                                {
                                    arraynumberRandom[0] = 5;
                                    arraynumberRandom[1] = 6;
                                    arraynumberRandom[2] = 7;
                                }
                                else
                                {
                                    if (GameManager.lvPlayer >= 24 && GameManager.lvPlayer < 27)
                                    {
                                        arraynumberRandom[0] = 7;
                                        arraynumberRandom[1] = 8;
                                        arraynumberRandom[2] = 9;
                                    }
                                    else
                                    {
                                        if (GameManager.lvPlayer >= 27 && GameManager.lvPlayer < 30)
                                        {
                                            arraynumberRandom[0] = 9;
                                            arraynumberRandom[1] = 10;
                                            arraynumberRandom[2] = 11;
                                        }
                                        else
                                        {
                                            if (GameManager.lvPlayer >= 30 && GameManager.lvPlayer < 38)
                                            {
                                                arraynumberRandom[0] = 10;
                                                arraynumberRandom[1] = 11;
                                                arraynumberRandom[2] = 12;
                                            }
                                            else
                                            {
                                                if (GameManager.lvPlayer >= 38 && GameManager.lvPlayer < 44)
                                                {
                                                    // A candidate repeated in the array adds up its
                                                    // weights: {12, 13, 12} gives level 12 at 70 percent
                                                    // and 13 at 30.
                                                    arraynumberRandom[0] = 12;
                                                    arraynumberRandom[1] = 13;
                                                    arraynumberRandom[2] = 12;
                                                }
                                                else
                                                {
                                                    if (GameManager.lvPlayer >= 44 && GameManager.lvPlayer < 58)
                                                    {
                                                        arraynumberRandom[0] = 13;
                                                        arraynumberRandom[1] = 14;
                                                        arraynumberRandom[2] = 13;
                                                    }
                                                    else
                                                    {
                                                        if (GameManager.lvPlayer >= 58 && GameManager.lvPlayer < 66)
                                                        {
                                                            arraynumberRandom[0] = 14;
                                                            arraynumberRandom[1] = 15;
                                                            arraynumberRandom[2] = 14;
                                                        }
                                                        else
                                                        {
                                                            // Every lvPlayer of 66 or more lands here, giving
                                                            // level 15 at 80 percent and 16 at 20.
                                                            arraynumberRandom[0] = 15;
                                                            arraynumberRandom[1] = 15;
                                                            arraynumberRandom[2] = 16;
                                                        }
                                                    }

                                                }
                                            }
                                        }

                                    }
                                }
                            }
                        }

                    }
                }
            }
        }
        else
        {
            // Any lvPlayer below 7, negatives included, takes this first type 0 band.
            if (GameManager.lvPlayer < 7)
            {
                arraynumberRandom[0] = 0;
                arraynumberRandom[1] = 1;
                arraynumberRandom[2] = 2;
            }
            else
            {
                if (GameManager.lvPlayer >= 7 && GameManager.lvPlayer < 14)
                {
                    arraynumberRandom[0] = 2;
                    arraynumberRandom[1] = 1;
                    arraynumberRandom[2] = 3;
                }
                else
                {
                    if (GameManager.lvPlayer >= 14 && GameManager.lvPlayer < 20)
                    {
                        arraynumberRandom[0] = 3;
                        arraynumberRandom[1] = 2;
                        arraynumberRandom[2] = 4;
                    }
                    else
                    {
                        if (GameManager.lvPlayer >= 20 && GameManager.lvPlayer < 28)
                        {
                            arraynumberRandom[0] = 4;
                            arraynumberRandom[1] = 3;
                            arraynumberRandom[2] = 5;
                        }
                        else
                        {
                            if (GameManager.lvPlayer >= 28 && GameManager.lvPlayer < 34)
                            {
                                arraynumberRandom[0] = 6;
                                arraynumberRandom[1] = 6;
                                arraynumberRandom[2] = 7;
                            }
                            else
                            {
                                if (GameManager.lvPlayer >= 34 && GameManager.lvPlayer < 40)
                                {
                                    arraynumberRandom[0] = 7;
                                    arraynumberRandom[1] = 7;
                                    arraynumberRandom[2] = 8;
                                }
                                else
                                {
                                    // Example: lvPlayer 45 with type 0 falls here, {8, 8, 9}, so
                                    // level 8 comes 80 percent of the time.
                                    if (GameManager.lvPlayer >= 40 && GameManager.lvPlayer < 60)
                                    {
                                        arraynumberRandom[0] = 8;
                                        arraynumberRandom[1] = 8;
                                        arraynumberRandom[2] = 9;
                                    }
                                    else
                                    {
                                        if (GameManager.lvPlayer >= 60)
                                        {
                                            arraynumberRandom[0] = 9;
                                            arraynumberRandom[1] = 9;
                                            arraynumberRandom[2] = 10;
                                        }
                                    }

                                }
                            }
                        }

                    }
                }
            }
        }
    }

    void OnclickBuyItem(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundbuttonAll();
        // Recounts unused bag items on every click, so purchases made while the panel is open
        // count toward the limit of 40.
        countItem = 0;
        for (int i = 0; i < DataController.ItemBags.Count; i++)
        {
            if (DataController.ItemBags[i].isUse == 0)
            {
                countItem++;
            }
        }
        // Purchases stop at 40 unused items; the error path stacks a notification the same way the
        // chest shop does.
        if (countItem < 40)
        {
            // The button's index selects the DataController.ItemRefresh entry along with that
            // slot's sold marker and button.
            idBuy = uiitem.gameObject.GetComponent<IndexController>().index;
            // Currency follows the stored color: 4 charges gems, any other color charges coins,
            // both from the same priceBuy field.
            if (DataController.ItemRefresh[idBuy].Information.color == 4)
            {
                if (GameManager.totalGem >= DataController.ItemRefresh[idBuy].Information.priceBuy)
                {
                    GameManager.totalGem -= DataController.ItemRefresh[idBuy].Information.priceBuy;
                    // Setting soldOut on the shared entry lets Start show the slot as sold when
                    // the panel is rebuilt.
                    DataController.ItemRefresh[idBuy].soldOut = 1;
                    soldOut[idBuy].SetActive(true);
                    btnBuy[idBuy].GetComponent<Collider>().enabled = false;
                    btnBuy[idBuy].GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.55f);
                    // Runs only after payment succeeded, with idBuy already set above.
                    AddItemToList();
                }
                else
                {
                    ShopCon.ChangeColortextGem();
                }
            }
            else
            {
                if (GameManager.totalCoin >= DataController.ItemRefresh[idBuy].Information.priceBuy)
                {
                    GameManager.totalCoin -= DataController.ItemRefresh[idBuy].Information.priceBuy;
                    DataController.ItemRefresh[idBuy].soldOut = 1;
                    soldOut[idBuy].SetActive(true);
                    btnBuy[idBuy].GetComponent<Collider>().enabled = false;
                    btnBuy[idBuy].GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.55f);
                    AddItemToList();
                }
                else
                {
                    ShopCon.ChangeColortextCoin();
                }

            }

        }
        else
        {
            AudioController.Instance.SoundError();
            GameObject noti = UnityEngine.Object.Instantiate(Notifice, new Vector3(0, 1.8f, -2), Quaternion.identity);
            GameManager.ListNoti.Add(noti);
            for (int i = 0; i < GameManager.ListNoti.Count; i++)
            {
                // The newest notification sits at 1.8 and each older one 0.4 higher.
                GameManager.ListNoti[i].transform.DOMoveY(1.8f + (0.4f * (GameManager.ListNoti.Count - (i + 1))), 0.1f).SetEase(Ease.Linear);
            }
        }
    }

    public void AddItemToList()
    {
        // The incremented GameManager.CountList becomes the new item's id passed to
        // ItemController.Create.
        GameManager.CountList = GameManager.CountList + 1;
        // Each coin flip chooses between the two jewel types the switch below allows for the
        // item's type.
        int typejewel1 = UnityEngine.Random.Range(0, 2);
        int typejewel2 = UnityEngine.Random.Range(0, 2);
        int typejewel3 = UnityEngine.Random.Range(0, 2);
        // Looks the item up again by the bought entry's type, level and color; its Information is
        // then overwritten with rolled values before being copied into a new Info.
        itemBuy = DataController.GetInfoItemBytype(DataController.ItemRefresh[idBuy].typeOfItem, DataController.ItemRefresh[idBuy].levelID, DataController.ItemRefresh[idBuy].Information.color);
        int numberSpecial;
        // Type 0 can roll special 7; other types only 0 to 6.
        if (DataController.ItemRefresh[idBuy].typeOfItem == 0)
        {
            numberSpecial = UnityEngine.Random.Range(0, 8);
        }
        else
        {
            numberSpecial = UnityEngine.Random.Range(0, 7);
        }
        itemBuy.Information.numberSpecial = numberSpecial;
        // Upper bounds are exclusive, so case 0 gives 3 to 8 percent, case 4 gives 20 to 25 and
        // case 7 gives 1 to 4; every roll from 0 to 7 has a case, so randomPercent is always set
        // here.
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
                randomPercent = UnityEngine.Random.Range(10, 16);
                break;
            case 6:
                randomPercent = UnityEngine.Random.Range(10, 21);
                break;
            case 7:
                randomPercent = UnityEngine.Random.Range(1, 5);
                break;
        }
        itemBuy.Information.percentSpecial = randomPercent;
        // Types 0 and 3 get jewel type 1 or 3, while types 1, 2 and 4 get 0 or 2. Any other type
        // keeps the typejewel values itemBuy already has.
        switch (itemBuy.typeOfItem)
        {
            case 0:
                if (typejewel1 == 0)
                {
                    itemBuy.Information.typejewel1 = 1;
                }
                else
                {
                    itemBuy.Information.typejewel1 = 3;
                }
                if (typejewel2 == 0)
                {
                    itemBuy.Information.typejewel2 = 1;
                }
                else
                {
                    itemBuy.Information.typejewel2 = 3;
                }
                if (typejewel3 == 0)
                {
                    itemBuy.Information.typejewel3 = 1;
                }
                else
                {
                    itemBuy.Information.typejewel3 = 3;
                }
                break;

            case 1:
                if (typejewel1 == 0)
                {
                    itemBuy.Information.typejewel1 = 0;
                }
                else
                {
                    itemBuy.Information.typejewel1 = 2;
                }
                if (typejewel2 == 0)
                {
                    itemBuy.Information.typejewel2 = 0;
                }
                else
                {
                    itemBuy.Information.typejewel2 = 2;
                }
                if (typejewel3 == 0)
                {
                    itemBuy.Information.typejewel3 = 0;
                }
                else
                {
                    itemBuy.Information.typejewel3 = 2;
                }
                break;

            case 2:
                if (typejewel1 == 0)
                {
                    itemBuy.Information.typejewel1 = 0;
                }
                else
                {
                    itemBuy.Information.typejewel1 = 2;
                }
                if (typejewel2 == 0)
                {
                    itemBuy.Information.typejewel2 = 0;
                }
                else
                {
                    itemBuy.Information.typejewel2 = 2;
                }
                if (typejewel3 == 0)
                {
                    itemBuy.Information.typejewel3 = 0;
                }
                else
                {
                    itemBuy.Information.typejewel3 = 2;
                }
                break;

            case 3:
                if (typejewel1 == 0)
                {
                    itemBuy.Information.typejewel1 = 1;
                }
                else
                {
                    itemBuy.Information.typejewel1 = 3;
                }
                if (typejewel2 == 0)
                {
                    itemBuy.Information.typejewel2 = 1;
                }
                else
                {
                    itemBuy.Information.typejewel2 = 3;
                }
                if (typejewel3 == 0)
                {
                    itemBuy.Information.typejewel3 = 1;
                }
                else
                {
                    itemBuy.Information.typejewel3 = 3;
                }
                break;

            case 4:
                if (typejewel1 == 0)
                {
                    itemBuy.Information.typejewel1 = 0;
                }
                else
                {
                    itemBuy.Information.typejewel1 = 2;
                }
                if (typejewel2 == 0)
                {
                    itemBuy.Information.typejewel2 = 0;
                }
                else
                {
                    itemBuy.Information.typejewel2 = 2;
                }
                if (typejewel3 == 0)
                {
                    itemBuy.Information.typejewel3 = 0;
                }
                else
                {
                    itemBuy.Information.typejewel3 = 2;
                }
                break;
        }
        // Built after the special and jewel writes, so the new Info carries the rolled values;
        // building it earlier would copy the looked-up ones.
        Info inf = Info.Create(itemBuy.Information.color, itemBuy.Information.levelUpgrade, itemBuy.Information.hp, itemBuy.Information.attack, itemBuy.Information.armor, itemBuy.Information.crit, itemBuy.Information.coinCost, itemBuy.Information.priceSell, itemBuy.Information.levelWear, itemBuy.Information.priceUpgrade, itemBuy.Information.priceBuy, itemBuy.Information.name, itemBuy.Information.jewel1, itemBuy.Information.jewel2, itemBuy.Information.jewel3, itemBuy.Information.typejewel1, itemBuy.Information.typejewel2, itemBuy.Information.typejewel3, itemBuy.Information.numberSpecial, itemBuy.Information.percentSpecial, itemBuy.Information.Increase1, itemBuy.Information.Increase2, itemBuy.Information.Increase3);
        // ItemBags.Count is read before the Add below, so it equals the new item's index: with 12
        // items the value passed is 12 and the item lands at index 12.
        ItemController itemNew = ItemController.Create(GameManager.CountList, itemBuy.levelID, itemBuy.typeOfItem, inf, 0, DataController.ItemBags.Count, 0, 0, itemBuy.Information.hp, itemBuy.Information.attack, itemBuy.Information.armor);
        DataController.ItemBags.Add(itemNew);
    }

}
