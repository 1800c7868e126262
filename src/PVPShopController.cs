/*
 * Runs the PVP opponent-selection screen. On start it asks the server for competitors near the
 * player's rank, then downloads each competitor's saved item list one after another. It then fills
 * up to five slots with a dressed character model, a country flag and stat texts. listCompetitors
 * and listItems are filled in the same order, so a clicked slot index selects both a competitor
 * and its gear. Picking a slot spends a battle on the server, turns that gear into enemy combat
 * stats in GameManager and loads the PVP scene. Click handlers also cover refreshing, buying
 * battles and opening the top, history and reward panels.
 */
using System.Net.Mime;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using AssetBundles;
using System;
using DG.Tweening;
using UnityEngine.SocialPlatforms;
using System.Linq.Expressions;
using Facebook.Unity;
using UnityEngine.SceneManagement;

public class PVPShopController : MonoBehaviour
{

      public tk2dTextMesh textMeshpowerPlayer;
     public tk2dTextMesh textMeshrankPlayer;
     /// <summary>
     /// Player's own power score, computed in Start and handed to the top-list panel.
     /// </summary>
     private int _power;
     /// <summary>
     /// These text arrays are indexed by slot, 0 to 4, matching listCompetitors.
     /// </summary>
     public tk2dTextMesh[] textMeshPowerUse;
      public tk2dTextMesh[] textMeshRankUse;
     public TextMesh[] textMeshNameuse;
      public tk2dTextMesh[] textMeshLevelUse;

    public ClothesPVP[] ListUsePVP;

    int ID;
    public GameObject Question;

    /// <summary>
    /// character[0] is the unarmed model used by Sinh; character[levelID + 1] is the model for a
    /// weapon of that levelID.
    /// </summary>
    public GameObject[] character;
    public GameObject[] flag;
    public GameObject[] countBattlePVP;
    /// <summary>
    /// Slot colliders are enabled only for slots that have downloaded data.
    /// </summary>
    public BoxCollider[] BoardCharacter;
    public Transform[] pointInstance;

    GameObject Loading;
    /// <summary>
    /// Flat bonuses added on top of the enemy's base stats; Tinh and SetWearPVP add to them.
    /// </summary>
    private int IncreaseattackPlayer;
    private float IncreasehpPlayer;
    private int IncreasearmorPlayer;
    /// <summary>
    /// Percent bonuses gathered from jewels, item specials and set tiers; SetWearPVP turns them
    /// into flat values or passes them on as they are.
    /// </summary>
    private int percentAttack;
    private int percentHp;
    private int percentArmor;
    private int percentCrit;
    private int percentlifeSteal;
    private int percentreturndame;
    private int currentattackPlayer;
    private float currenthpPlayer;
    private int currentarmorPlayer;
    /// <summary>
    /// Scratch copies of one item's three jewel slots, refilled for every item in SetWearPVP.
    /// </summary>
    private int[] IncreaseItemJewel = new int[3];
    private int[] typeItemJewel = new int[3];
    private int[] ItemJewel = new int[3];
    /// <summary>
    /// Per-competitor item lists, kept in the same order as listCompetitors.
    /// </summary>
    private List<List<ItemController>> listItems = new List<List<ItemController>>();
    private List<InfoPVPEnemy> listCompetitors = new List<InfoPVPEnemy>();
    private List<GameObject> listCharacters = new List<GameObject>();
    private List<GameObject> listCharactersNoWeapon = new List<GameObject>();
    /// <summary>
    /// dem counts armor pieces per levelID for the stat set bonuses in Tinh, and count does the
    /// same for the set effect on the model. Both have 17 entries, so armor levelIDs must stay
    /// within 0 to 16.
    /// </summary>
    private int[] dem = new int[17];
    private int[] count = new int[17];
    /// <summary>
    /// Slot chosen in OnclickGame, read after the server reply in PostCountBattlePVP.
    /// </summary>
    private int idbtn;
    void Start()
    {
        // Rank 1 has no competitors to fetch, so the five slots are made unclickable instead.
        if (GameManager.MyRanking != 1)
        {
            // Loading overlay that GetRank destroys once the slots are built.
            Loading = Instantiate(Resources.Load("UI/LoadingPVP"), new Vector3(0, 0, -2), Quaternion.identity) as GameObject;
            // A flag set after a battle makes this load ask the server for a fresh list (refresh
            // 1) once; the flag is then cleared.
            if (GameManager.isRefreshPVPBattle == 1)
            {
                StartCoroutine(GetRank(GameManager.MyRanking, 1));
                GameManager.isRefreshPVPBattle = 0;
            }
            else
            {
                StartCoroutine(GetRank(GameManager.MyRanking, 0));
            }
        }
        else
        {
            for (int i = 0; i < 5; i++)
            {
                BoardCharacter[i].enabled = false;
            }
        }

       // Clears the enemy equipment slots except index 0, which SetWearPVP writes in both of its
       // branches.
       for (int i = 1; i < GameManager.wearEnemyPVP.Length; i++)
        {
            GameManager.wearEnemyPVP[i] = -1;
        }
        SetNumberBattlePVP();
       // Power = HP / 10 + damage × 3 + armor + crit × 100. For example, HP 1500, damage 100,
       // armor 20 and crit 0 give 150 + 300 + 20 = 470.
       _power = (int)((int)(GameManager.HpPlayer / 10) + GameManager.DamagePlayer * 3 + GameManager.ArmorPlayer + GameManager.CritPlayer * 100);
        textMeshpowerPlayer.text = _power.ToString();
        textMeshpowerPlayer.Commit();
      
        textMeshrankPlayer.text = GameManager.MyRanking.ToString();
        textMeshrankPlayer.Commit();
        // Emptied so that only the opponent picked on this visit is handed to the PVP scene.
        DataController.EnemyPVP.Clear();

    }
    private void SetNumberBattlePVP()
    {
        // Shows the first numberBattlePVP of the five battle icons; for example, 3 turns on icons
        // 0 to 2 and hides 3 and 4.
        for (int i = 0; i < 5; i++)
        {
            if (i < GameManager.numberBattlePVP)
            {
                countBattlePVP[i].SetActive(true);
            }
            else
            {
                countBattlePVP[i].SetActive(false);
            }
        }
    }
    private void OnclickClose()
    {
        Destroy(gameObject);
    }
    private void OnclickTop()
    {
        // The top-list panel receives the power computed in Start.
        GameObject sub = Instantiate(Resources.Load("UI/TopPVP"), new Vector3(0, 0, -2), Quaternion.identity) as GameObject;
        sub.GetComponent<TopPVP>().Mypower = _power;
    }



    /// <summary>
    /// Rebuilds the five slots from listItems: it removes old models and flags, enables or blanks
    /// each slot, then spawns one model per competitor.
    /// </summary>
    private void SetWeapon()
    {
        for (int i = 0; i < 5; i++)
        {
            // Removes the model and flag left by a previous load so a refresh does not stack them;
            // only the first child of each is removed.
            if (pointInstance[i].childCount > 0)
            {
                Destroy(pointInstance[i].GetChild(0).gameObject);
            }
            if (flag[i].transform.childCount > 0)
            {
                Destroy(flag[i].transform.GetChild(0).gameObject);
            }
            // Slots with downloaded data become clickable. The rest are disabled and have their
            // power, rank and level texts blanked.
            if (i <= listItems.Count - 1)
            {
                BoardCharacter[i].enabled = true;
            }
            else
            {
                BoardCharacter[i].enabled = false;
                textMeshPowerUse[i].text = string.Empty;
                textMeshPowerUse[i].Commit();
                textMeshRankUse[i].text = string.Empty;
                textMeshRankUse[i].Commit();
                textMeshLevelUse[i].text = string.Empty;
                textMeshLevelUse[i].Commit();
            }
        }

        for (int i = 0; i < listItems.Count; i++)
        {
            // A list containing a weapon (typeOfItem 0) gets the matching armed model. An empty
            // list, or one without a weapon, gets the base model from Sinh.
            if (listItems[i].Count > 0)
            {
                bool isHaveWp = false;
                for (int j = 0; j < listItems[i].Count; j++)
                {
                    if (listItems[i][j].typeOfItem == 0)
                    {
                        isHaveWp = true;
                        break;
                    }
                }
                if (isHaveWp)
                {
                    InstanceCharacterPVP(listItems[i], i);
                }
                else
                {
                    Sinh(i);

                }
            }
            else
            {
                Sinh(i);
            }
        }
    }
    /// <summary>
    /// Spawns the armed model for one slot. The first weapon in the list picks character[levelID +
    /// 1]; for example, levelID 2 gives character[3].
    /// </summary>
    private void InstanceCharacterPVP(List<ItemController> listsWp, int index)
    {
        // Indexes beyond the spawn points are ignored.
        if (index < pointInstance.Length)
        {
            int indexSword = 0;
            for (int i = 0; i < listsWp.Count; i++)
            {
                if (listsWp[i].typeOfItem == 0)
                {
                    indexSword = i;
                    break;
                }
            }
            GameObject target = Instantiate(character[listsWp[indexSword].levelID + 1]);
            listCharacters.Add(target);
            target.transform.parent = pointInstance[index];
            target.transform.localPosition = Vector3.zero;
            target.transform.localScale = Vector3.one;
            target.GetComponent<MeshRenderer>().sortingLayerName = "Layer1";
            // Both components receive the slot's full item list; when called from SetWeapon,
            // listsWp is that same list.
            target.GetComponent<EquipmentController>().ChangeWeaponPVP(listItems[index]);
            target.GetComponent<ClothesPVP>().SetClothesPVP(listItems[index]);
            // count is shared between slots, so it is zeroed on every call.
            for (int i = 0; i < count.Length; i++)
            {
                count[i] = 0;
            }
            // Types 1 to 4 are the armor pieces; four pieces with the same levelID make that entry
            // reach 4.
            for (int i = 0; i < listsWp.Count; i++)
            {
                if (listsWp[i].typeOfItem >= 1 && listsWp[i].typeOfItem < 5)
                {
                    count[listsWp[i].levelID]++;
                }
            }

            bool isGet4Piece = false;
            for (int i = 0; i < count.Length; i++)
            {
                // A count above three means all four armor pieces share a levelID. In that case
                // the UI/Spr1 effect is attached as a child of the model.
                if (count[i] > 3)
                {
                    isGet4Piece = true;
                    break;
                }
            }
            if (isGet4Piece)
            {
                GameObject getSet = Instantiate(Resources.Load("UI/Spr1")) as GameObject;
                getSet.transform.parent = target.transform;
                getSet.transform.localPosition = Vector3.zero;
                getSet.transform.localScale = Vector3.one;
            }


        }
    }
    /// <summary>
    /// Spawns the unarmed base model character[0] and dresses it with the slot's items; an empty
    /// list is passed as well.
    /// </summary>
    private void Sinh(int index)
    {
        GameObject moCap = Instantiate(character[0]);
        listCharacters.Add(moCap);
        moCap.transform.parent = pointInstance[index];
        moCap.transform.localPosition = Vector3.zero;
        moCap.transform.localScale = Vector3.one;
        moCap.GetComponent<MeshRenderer>().sortingLayerName = "Layer1";
        moCap.GetComponent<ClothesPVP>().SetClothesPVP(listItems[index]);

    }

    private void SetInfoPlayer()
    {
        // Copies power, rank, name and level of each competitor into the slot with the same index.
        for (int i = 0; i < listCompetitors.Count; i++)
        {
            textMeshPowerUse[i].text = listCompetitors[i].Power.ToString();
            textMeshRankUse[i].text = listCompetitors[i].Rank.ToString();
            textMeshNameuse[i].text = listCompetitors[i].Usename;
            textMeshLevelUse[i].text = listCompetitors[i].Level.ToString();
        }
    }
    /// <summary>
    /// Loads the competitors for the given rank, then each competitor's item list, and finally
    /// builds the slots and flags. An isrefresh of 1 asks the server for a new set of opponents.
    /// </summary>
    IEnumerator GetRank(int rank, int isrefresh)
    {
        string uploadUrl = "http://game.example/PvPBattle.php?competitor=1&myRank=" + rank + "&refresh=" + isrefresh;
        WWW w = new WWW(uploadUrl);
        yield return w;
        // On a network error the screen shows notice 2, removes the loading overlay and closes
        // itself.
        if (w.error != null)
        {
            Notifice(2);
            if (Loading != null)
                Destroy(Loading);
            Destroy(gameObject);
        }
        else
        {
            // Records are separated by '~'. Pieces of five characters or fewer, such as an empty
            // trailing piece, are skipped.
            string[] arrCompetitor = w.text.Split('~');
            for (int i = 0; i < arrCompetitor.Length; i++)
            {
                if (arrCompetitor[i].Length > 5)
                {
                    listCompetitors.Add(ConvertDataCompetitor(arrCompetitor[i]));
                }
            }
            for (int i = 0; i < listCompetitors.Count; i++)
            {
                // Downloads run one at a time. If one fails, its callback is not called and the
                // empty list is added, so listItems still keeps one entry per competitor.
                List<ItemController> item = new List<ItemController>();
                yield return StartCoroutine(DownloadItemData((a) => { item = a; }, "items", listCompetitors[i].UseID.ToString()));
                listItems.Add(item);
            }
        }

        // Models, texts and flags are built only after all item lists have been requested.
        SetWeapon();
        SetInfoPlayer();
        if (Loading != null)
            Destroy(Loading);

        SetFlag();
    }
    /// <summary>
    /// Downloads one ES2 file named by fileName and passes the list stored under tag to callback.
    /// On error the callback is skipped and the screen closes, as in GetRank.
    /// </summary>
    public IEnumerator DownloadItemData(Action<List<ItemController>> callback, string tag, string fileName)
    {
        string myURL = "http://game.example/ES2PVP.php";
        myURL += "?webfilename=" + fileName + "&webusername=YOUR_PVP_USERNAME&webpassword=YOUR_PVP_PASSWORD";
        ES2Web web = new ES2Web(myURL + "&tag=" + tag);
        yield return StartCoroutine(web.Download());

        if (web.isError)
        {
            Notifice(2);
            if (Loading != null)
                Destroy(Loading);
            Destroy(gameObject);
        }
        else {
            List<ItemController> list = web.LoadList<ItemController>(tag);
            callback(list);
        }
    }
    /// <summary>
    /// Parses one '#'-separated record in the order id, name, rank, power, level, country. Rank,
    /// power and level go through int.Parse. For example, "u1#Name#12#3400#15#XX" gives rank 12,
    /// power 3400 and level 15.
    /// </summary>
    private InfoPVPEnemy ConvertDataCompetitor(string data)
    {
        string useID = string.Empty;
        string usename = string.Empty;
        int rank = 0, power = 0, level = 0;
        string country = string.Empty;
        string[] arrData = data.Split('#');
        if (arrData.Length > 0)
        {
            useID = arrData[0];
            usename = arrData[1];
            rank = int.Parse(arrData[2]);
            power = int.Parse(arrData[3]);
            level = int.Parse(arrData[4]);
            country = arrData[5];
        }
        InfoPVPEnemy info = new InfoPVPEnemy(useID, usename, rank, power, level, country);
        return info;
    }
    /// <summary>
    /// Starts a battle against the clicked slot, using the index stored on the button's
    /// IndexController. With no battles left, notice 8 is shown instead.
    /// </summary>
    private void OnclickGame(tk2dUIItem tk)
    {
        if (GameManager.numberBattlePVP > 0)
        {
            // Stored in a field because the coroutine reads it only after the server answers.
            idbtn = tk.gameObject.GetComponent<IndexController>().index;
            Loading = Instantiate(Resources.Load("UI/LoadingPVP"), new Vector3(0, 0, -2), Quaternion.identity) as GameObject;
            StartCoroutine(PostCountBattlePVP(GameManager.userID));
        }
        else
        {
            Notifice(8);

        }
    }
    /// <summary>
    /// Asks the server to spend one battle for the user. A reply of 0 means refused and shows
    /// notice 2. Any other number applies the spend locally and starts the fight.
    /// </summary>
    IEnumerator PostCountBattlePVP(string userId)
    {
        WWWForm form = new WWWForm();
        form.AddField("decreseEnergy", string.Empty);
        form.AddField("userID", userId);
        string uploadUrl = "http://game.example/PvPBattle.php";
        WWW w = new WWW(uploadUrl, form);
        yield return w;
        if (w.error != null)
        {
            Notifice(2);
            if (Loading != null)
                Destroy(Loading);
            Destroy(gameObject);
        }
        else
        {
            if (Loading != null)
                Destroy(Loading);

            if (int.Parse(w.text) == 0)
            {
                Notifice(2);
            }
            else
            {
                // The local battle count drops in step with the server; MaxClip[8] and
                // MaxClipDaily[6] are incremented alongside it.
                GameManager.numberBattlePVP--;
                GameManager.MaxClip[8]++;
                GameManager.MaxClipDaily[6]++;
                GameManager.IsPVP = 1;
                // Makes the next Start request fresh opponents.
                GameManager.isRefreshPVPBattle = 1;
                // The enemy stats are written to GameManager before the scene is loaded below.
                SetWearPVP(listItems[idbtn], idbtn);
                GameManager.idPlayerPVP = idbtn;
                // A copy of the chosen competitor becomes the only entry in EnemyPVP, which Start
                // emptied.
                DataController.EnemyPVP.Add(new InfoPVPEnemy(listCompetitors[idbtn].UseID, listCompetitors[idbtn].Usename, listCompetitors[idbtn].Rank, listCompetitors[idbtn].Power, listCompetitors[idbtn].Level, listCompetitors[idbtn].Country));
                SceneManager.LoadScene("GamePVP");
            }
        }
    }

    /// <summary>
    /// Buys a refill on the server. On a non-zero reply it deducts 200 gems locally, sets the
    /// battle count to 5 and redraws the icons.
    /// </summary>
    IEnumerator ResetcountBattlePVP(string userId)
    {
        WWWForm form = new WWWForm();
        form.AddField("resetEnergy", string.Empty);
        form.AddField("userID", userId);
        string uploadUrl = "http://game.example/PvPBattle.php";
        WWW w = new WWW(uploadUrl, form);
        yield return w;
        if (w.error != null)
        {
            Notifice(2);
            if (Loading != null)
                Destroy(Loading);
            Destroy(gameObject);
        }
        else
        {
            if (int.Parse(w.text) == 0)
            {
                Notifice(2);
            }
            else
            {
                GameManager.totalGem = GameManager.totalGem - 200;
                GameManager.numberBattlePVP = 5;
                SetNumberBattlePVP();
            }
            if (Loading != null)
                Destroy(Loading);
        }
    }
    /// <summary>
    /// Costs 20000 coins and reloads the opponents; with fewer coins nothing happens. The lists are
    /// cleared first because GetRank appends to them and SetWeapon reads them from index 0.
    /// </summary>
    private void OnclickRefresh()
    {
        if (GameManager.totalCoin >= 20000)
        {
            GameManager.totalCoin = GameManager.totalCoin - 20000;
            
            Loading = Instantiate(Resources.Load("UI/LoadingPVP"), new Vector3(0, 0, -2), Quaternion.identity) as GameObject;
            listItems.Clear();
            listCharactersNoWeapon.Clear();
            listCharacters.Clear();
            listCompetitors.Clear();
            GameManager.isRefreshPVPBattle = 0;
            StartCoroutine(GetRank(GameManager.MyRanking, 1));

        }
    }
    private void OnclickHistory()
    {
        Instantiate(Resources.Load("UI/HistoryPVP"), Vector3.zero, Quaternion.identity);
  
    }
    /// <summary>
    /// Turns one competitor's items into enemy stats in GameManager. wearEnemyPVP gets the weapon
    /// model and piece levels. Armor, HP, attack, crit, life steal and return damage are summed
    /// from items, jewels, specials and set tiers.
    /// </summary>
    private void SetWearPVP(List<ItemController> listsWp, int index)
    {
        int armor = 0;
        float crit = 0;
        int damage = 0;
        int attackSword = 0;
        float hp = 0;
        int indexSword = 0;
        bool isSword = false;
        for (int i = 0; i < listsWp.Count; i++)
        {
            if (listsWp[i].typeOfItem == 0)
            {
                isSword = true;
                indexSword = i;
                break;
            }
        }
        if (isSword)
        {
            // Slot 0 holds weapon levelID + 1, so 0 can mean no weapon. Slot 6 groups upgrade
            // levels by five; for example, levelUpgrade 12 gives (12 - 1) / 5 = 2.
            GameManager.wearEnemyPVP[0] = listsWp[indexSword].levelID + 1;
            GameManager.wearEnemyPVP[6] = (listsWp[indexSword].Information.levelUpgrade - 1) / 5;
            // Only weapon model 10 (levelID 9) adds its own armor.
            if (GameManager.wearEnemyPVP[0] == 10)
            {
                armor += listsWp[indexSword].Information.armor;
            }
            attackSword = listsWp[indexSword].Information.attack;
        }
        else
        {
            GameManager.wearEnemyPVP[0] = 0;
            attackSword = 0;
        }
        if (listsWp.Count > 0)
        {
            for (int i = 0; i < listsWp.Count; i++)
            {
                // Armor pieces store their levelID in wearEnemyPVP at their type index, 1 to 4,
                // and count toward set bonuses in dem.
                if (listsWp[i].typeOfItem >= 1 && listsWp[i].typeOfItem < 5)
                {
                    GameManager.wearEnemyPVP[listsWp[i].typeOfItem] = listsWp[i].levelID;
                    armor += listsWp[i].Information.armor;
                    hp += listsWp[i].Information.hp;
                    dem[listsWp[i].levelID]++;

                }
                // Type 5 adds attack and crit as well as armor and HP, and sets wearEnemyPVP[5].
                if (listsWp[i].typeOfItem == 5)
                {
                    armor += listsWp[i].Information.armor;
                    hp += listsWp[i].Information.hp;
                    damage += listsWp[i].Information.attack;
                    crit += listsWp[i].Information.crit;
                    GameManager.wearEnemyPVP[5] = listsWp[i].levelID;

                }
                // Jewel data is read from every item, including the weapon and items of other
                // types.
                IncreaseItemJewel[0] = listsWp[i].Information.Increase1;
                IncreaseItemJewel[1] = listsWp[i].Information.Increase2;
                IncreaseItemJewel[2] = listsWp[i].Information.Increase3;
                typeItemJewel[0] = listsWp[i].Information.typejewel1;
                typeItemJewel[1] = listsWp[i].Information.typejewel2;
                typeItemJewel[2] = listsWp[i].Information.typejewel3;
                ItemJewel[0] = listsWp[i].Information.jewel1;
                ItemJewel[1] = listsWp[i].Information.jewel2;
                ItemJewel[2] = listsWp[i].Information.jewel3;
                for (int j = 0; j < 3; j++)
                {
                    // A jewel id of 0 is an empty slot. Jewel types map as 0 HP, 1 attack, 2 armor
                    // and 3 crit.
                    if (ItemJewel[j] != 0)
                    {
                        switch (typeItemJewel[j])
                        {
                            case 0:
                                percentHp += IncreaseItemJewel[j];
                                break;
                            case 1:
                                percentAttack += IncreaseItemJewel[j];
                                break;
                            case 2:
                                percentArmor += IncreaseItemJewel[j];
                                break;
                            case 3:
                                percentCrit += IncreaseItemJewel[j];
                                break;
                        }
                    }
                }
                // Item specials use a different mapping from jewels: 2 is crit and 3 is armor.
                // Value 4 goes to return damage and 7 to life steal; other values add nothing.
                switch (listsWp[i].Information.numberSpecial)
                {
                    case 0:
                        percentHp += listsWp[i].Information.percentSpecial;
                        break;
                    case 1:
                        percentAttack += listsWp[i].Information.percentSpecial;
                        break;
                    case 2:
                        percentCrit += listsWp[i].Information.percentSpecial;
                        break;
                    case 3:
                        percentArmor += listsWp[i].Information.percentSpecial;
                        break;
                    case 4:
                        percentreturndame += listsWp[i].Information.percentSpecial;
                        break;
                    case 7:
                        percentlifeSteal += listsWp[i].Information.percentSpecial;
                        break;
                }

            }
        }

        // isFull becomes true when some levelID has all four armor pieces.
        GameManager.isFull = false;
        for (int i = 0; i < dem.Length; i++)
        {
            if (dem[i] > 3)
            {
                GameManager.isFull = true;
                break;
            }
        }
        // Tinh runs first so its flat bonuses sit in the Increase fields that the percentage
        // amounts are added to below.
        Tinh();
        // Base attack = sword attack + type-5 attack + the level table entry at Level - 1, so
        // Level must be at least 1.
        currentattackPlayer = attackSword + damage + GameManager.arraydamagePlayer[listCompetitors[index].Level - 1];
        // For example, level 10 with 50 item armor gives 50 + 11 + 40 = 101.
        currentarmorPlayer = armor + 11 + 4 * listCompetitors[index].Level;
        // For example, level 10 with 300 item HP gives 300 + 5420 + 1576 = 7296.
        currenthpPlayer = (int)(hp + listCompetitors[index].Level * 542 + 1576);

        // Percentages apply to the base values only, with integer division: 1000 attack at 15%
        // adds 150.
        IncreaseattackPlayer += (currentattackPlayer * percentAttack) / 100;
        IncreasehpPlayer += (int)((currenthpPlayer * percentHp) / 100);
        IncreasearmorPlayer += (currentarmorPlayer * percentArmor) / 100;
        GameManager.DamagePlayerEnemyPVP = (ObscuredInt)(currentattackPlayer + IncreaseattackPlayer);
        GameManager.ArmorPlayerEnemyPVP = (ObscuredInt)(currentarmorPlayer + IncreasearmorPlayer);
        // Crit is item crit plus the percent sum, added directly with no base value.
        GameManager.CritPlayerEnemyPVP = (ObscuredFloat)(crit + percentCrit);
        GameManager.HpPlayerEnemyPVP = (ObscuredFloat)(currenthpPlayer + IncreasehpPlayer);
        GameManager.LifestealPlayerEnemyPVP = (ObscuredInt)percentlifeSteal;
        GameManager.ReturnDamePlayerEnemyPVP = (ObscuredInt)percentreturndame;

    }
    /// <summary>
    /// Adds set bonuses per levelID from dem. Every levelID from 0 to 16 has tiers for 2, 3 and 4
    /// pieces; any other count adds nothing. Each case lists its full bonus rather than adding to a
    /// lower tier; for example, dem[2] of 3 adds 100 attack and 500 HP.
    /// </summary>
    private void Tinh()
    {
        for (int i = 0; i < dem.Length; i++)
        {
            switch (i)
            {
                case 0:
                    switch (dem[0])
                    {
                        case 2:
                            {
                                IncreasehpPlayer += 200;
                                break;
                            }
                        case 3:
                            {
                                IncreasehpPlayer += 200;
                                IncreasearmorPlayer += 15;
                                break;
                            }
                        case 4:
                            {
                                IncreasearmorPlayer += 15;
                                IncreasehpPlayer += 500f;
                                break;
                            }
                    }
                    break;
                case 1:
                    switch (dem[1])
                    {
                        case 2:
                            {
                                IncreasehpPlayer += 500;
                                break;
                            }
                        case 3:
                            {
                                IncreasehpPlayer += 500;
                                IncreasearmorPlayer += 20;
                                break;
                            }
                        case 4:
                            {
                                IncreasehpPlayer += 500;
                                IncreasearmorPlayer += 45;
                                break;
                            }
                    }
                    break;
                case 2:
                    switch (dem[2])
                    {
                        case 2:
                            {
                                IncreaseattackPlayer += 100;
                                break;
                            }
                        case 3:
                            {
                                IncreaseattackPlayer += 100;
                                IncreasehpPlayer += 500;
                                break;
                            }
                        case 4:
                            {
                                IncreaseattackPlayer += 100;
                                IncreasehpPlayer += 1500f;
                                break;
                            }
                    }
                    break;
                case 3:
                    switch (dem[3])
                    {
                        case 2:
                            {
                                IncreaseattackPlayer += 150;
                                break;
                            }
                        case 3:
                            {
                                IncreaseattackPlayer += 150;
                                IncreasehpPlayer += 1500;
                                break;
                            }
                        case 4:
                            {
                                IncreaseattackPlayer += 150;
                                IncreasehpPlayer += 1500;
                                break;
                            }
                    }
                    break;
                case 4:
                    switch (dem[4])
                    {
                        case 2:
                            {
                                IncreasearmorPlayer += 30;
                                break;
                            }
                        case 3:
                            {
                                IncreasearmorPlayer += 80;
                                break;
                            }
                        case 4:
                            {
                                IncreasearmorPlayer += 80;
                                IncreasehpPlayer += 2500f;
                                break;
                            }
                    }
                    break;
                case 5:
                    switch (dem[5])
                    {
                        case 2:
                            {
                                IncreaseattackPlayer += 200;
                                break;
                            }
                        case 3:
                            {
                                IncreaseattackPlayer += 500;
                                break;
                            }
                        case 4:
                            {
                                IncreaseattackPlayer += 500;
                                percentCrit += 5;
                                break;
                            }
                    }
                    break;
                case 6:
                    switch (dem[6])
                    {
                        case 2:
                            {
                                IncreasehpPlayer += 3000f;
                                break;
                            }
                        case 3:
                            {
                                IncreasehpPlayer += 3000f;
                                IncreaseattackPlayer += 400;
                                break;
                            }
                        case 4:
                            {
                                IncreasehpPlayer += 3000;
                                IncreaseattackPlayer += 400;
                                percentlifeSteal += 2;
                                break;
                            }
                    }
                    break;
                case 7:
                    switch (dem[7])
                    {
                        case 2:
                            {
                                IncreaseattackPlayer += 500;
                                break;
                            }
                        case 3:
                            {
                                IncreaseattackPlayer += 500;
                                percentCrit += 5;
                                break;
                            }
                        case 4:
                            {
                                IncreaseattackPlayer += 500;
                                percentCrit += 13;
                                break;
                            }
                    }
                    break;
                case 8:
                    switch (dem[8])
                    {
                        case 2:
                            {
                                IncreasearmorPlayer += 100;
                                break;
                            }
                        case 3:
                            {
                                IncreasearmorPlayer += 100;
                                IncreaseattackPlayer += 600;
                                break;
                            }
                        case 4:
                            {
                                IncreasearmorPlayer += 100;
                                IncreaseattackPlayer += 600;
                                IncreasehpPlayer += 5000;
                                break;
                            }
                    }
                    break;
                case 9:
                    switch (dem[9])
                    {
                        case 2:
                            {
                                IncreasehpPlayer += 6000;
                                break;
                            }
                        case 3:
                            {
                                IncreasehpPlayer += 6000;
                                IncreasearmorPlayer += 150;
                                break;
                            }
                        case 4:
                            {
                                IncreasehpPlayer += 6000;
                                IncreasearmorPlayer += 150;
                                break;
                            }
                    }
                    break;
                case 10:
                    switch (dem[10])
                    {
                        case 2:
                            {
                                IncreaseattackPlayer += 800;
                                break;
                            }
                        case 3:
                            {
                                IncreaseattackPlayer += 1800;
                                break;
                            }
                        case 4:
                            {
                                IncreaseattackPlayer += 3300;
                                break;
                            }
                    }
                    break;
                case 11:
                    switch (dem[11])
                    {
                        case 2:
                            {
                                IncreasearmorPlayer += 250;
                                break;
                            }
                        case 3:
                            {
                                IncreasearmorPlayer += 250;
                                IncreasehpPlayer += 9000;
                                break;
                            }
                        case 4:
                            {
                                IncreasearmorPlayer += 250;
                                IncreasehpPlayer += 9000;
                                percentlifeSteal += 3;
                                break;
                            }
                    }
                    break;
                case 12:
                    switch (dem[12])
                    {
                        case 2:
                            {
                                IncreaseattackPlayer += 4000;
                                break;
                            }
                        case 3:
                            {
                                IncreaseattackPlayer += 4000;
                                IncreasehpPlayer += 15000;
                                break;
                            }
                        case 4:
                            {
                                IncreaseattackPlayer += 4000;
                                IncreasehpPlayer += 15000;
                                percentlifeSteal += 4;
                                break;
                            }
                    }
                    break;
                case 13:
                    switch (dem[13])
                    {
                        case 2:
                            {
                                IncreasehpPlayer += 20000;
                                break;
                            }
                        case 3:
                            {
                                IncreasehpPlayer += 45000;
                                break;
                            }
                        case 4:
                            {
                                IncreasehpPlayer += 45000;
                                percentlifeSteal += 5;
                                break;
                            }
                    }
                    break;
                case 14:
                    switch (dem[14])
                    {
                        case 2:
                            {
                                IncreaseattackPlayer += 10000;
                                break;
                            }
                        case 3:
                            {
                                IncreaseattackPlayer += 10000;
                                IncreasehpPlayer += 40000;
                                break;
                            }
                        case 4:
                            {
                                IncreaseattackPlayer += 10000;
                                IncreasehpPlayer += 40000;
                                percentlifeSteal += 5;
                                break;
                            }
                    }
                    break;
                case 15:
                    switch (dem[15])
                    {
                        case 2:
                            {
                                IncreasearmorPlayer += 1000;
                                break;
                            }
                        case 3:
                            {
                                IncreasearmorPlayer += 1000;
                                IncreaseattackPlayer += 20000;
                                break;
                            }
                        case 4:
                            {
                                IncreasearmorPlayer += 1000;
                                IncreaseattackPlayer += 20000;
                                percentlifeSteal += 6;
                                break;
                            }
                    }
                    break;
                case 16:
                    switch (dem[16])
                    {
                        case 2:
                            {
                                IncreasehpPlayer += 100000;
                                break;
                            }
                        case 3:
                            {
                                IncreasehpPlayer += 100000;
                                IncreaseattackPlayer += 30000;
                                break;
                            }
                        case 4:
                            {
                                IncreasehpPlayer += 100000;
                                IncreaseattackPlayer += 30000;
                                percentlifeSteal += 6;
                                break;
                            }
                    }
                    break;
                default:
                    break;
            }
        }

    }
    /// <summary>
    /// Loads each competitor's country flag into the slot with the same index, on sorting layer
    /// Layer1 at 0.6 scale.
    /// </summary>
    void SetFlag()
    {
        for (int i = 0; i < listItems.Count; i++)
        {
            flag[i].GetComponent<FlagsController>().GetFlag(listCompetitors[i].Country, "Layer1", 12, new Vector3(0.6f, 0.6f, 0.6f));
        }
    }


    #region Chức năng UI

    /// <summary>
    /// Opens the reward panel at the origin.
    /// </summary>
    private void OnclickReward()
    {
        Instantiate(Resources.Load("UI/RewardPVP"), Vector3.zero, Quaternion.identity);
    }

    /// <summary>
    /// The refill offer appears only when no battles remain; otherwise notice 14 is shown.
    /// </summary>
    private void OnclickAddTurn()
    {
        if(GameManager.numberBattlePVP <= 0)
        {
            Question.SetActive(true);
        }
        else
        {
            Notifice(14);
        }
        
    }

    private void OnclickNO()
    {
        Question.SetActive(false);
    }
    /// <summary>
    /// Gems are checked here, but they are deducted only after the server gives a non-zero reply.
    /// </summary>
    private void OnclickOK()
    {
        if (GameManager.totalGem >= 200)
        {
            Question.SetActive(false);
            StartCoroutine(ResetcountBattlePVP(GameManager.userID));
        }
        else
        {
            // The warning text follows the device language.
            if(Application.systemLanguage == SystemLanguage.Vietnamese)
            {
                new MobileNativeMessage("Cảnh báo", "Số gem của bạn không đủ !!!");
            }
            else
            {
                new MobileNativeMessage("Warning", "Not enough gems!");
            }
        }
    }

    /// <summary>
    /// Spawns the notice prefab and passes the numeric type to its NotificeController.
    /// </summary>
    private void Notifice(int typeNoti)
    {
        GameObject sub = Instantiate(Resources.Load("UI/Notifice"), new Vector3(0, 1, -2), Quaternion.identity) as GameObject;
        sub.GetComponent<NotificeController>().type = typeNoti;
    }
    #endregion

}
