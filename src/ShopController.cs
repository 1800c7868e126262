/*
 * Runs the main menu scene. When the scene loads, it picks a menu track and tries to sign in to
 * the social platform. It then advances the tutorial state and works out the player's combat stats
 * from equipped items, jewels, set counts and pets, writing the results into GameManager. On the
 * first Start of a run after the tutorial, it can also fetch a server time value that drives the
 * daily mission reset and the daily reward popup. Almost all state lives in GameManager's statics,
 * so Update polls them every frame to refresh the mission marker, pets and currency texts. Button
 * handlers open panels and call Movetutorial to walk one shared pointer object (_tuto) through the
 * tutorial steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Purchasing;

public class ShopController : MonoBehaviour
{
    public GameObject btnBag;

    public GameObject btnUpgrade;

    public GameObject btnCraft;

    public GameObject btnRate;

    public GameObject btnPlay;

    public GameObject btnRank;

    public GameObject btnGift;

    public GameObject Sound;

    public GameObject btnGiftCode;

    public GameObject Player;

    public GameObject btnSettingBottom;

    public GameObject SystemShop;

    public GameObject SystemMisson;

    public GameObject SystemBag;

    public GameObject SystemGift;

    public GameObject systemUpgrade;

    /// <summary>
    /// Parity decides the next setting-panel animation: even counts collapse the side buttons to
    /// local zero, odd counts spread them out again.
    /// </summary>
    private int countSettingBottom;

    /// <summary>
    /// Running sums of the raw hp, attack, armor and crit on the six equipped items, rebuilt in
    /// SetInfoPlayer.
    /// </summary>
    private float hpPlayer;

    private int attackPlayer;

    private int armorPlayer;

    private float critPlayer;

    private ItemController itemAll;

    public tk2dTextMesh texhMeshCoin;

    public tk2dTextMesh texhMeshGem;

    /// <summary>
    /// Base stats, equal to the item sums plus the level-based formulas in SetInfoPlayer, before
    /// any bonus is applied.
    /// </summary>
    private int currentattackPlayer;

    private float currenthpPlayer;

    private int currentarmorPlayer;

    /// <summary>
    /// Flat bonuses: Tinh adds the set bonuses here first, then SetInfoPlayer adds the percent
    /// share of the base stat.
    /// </summary>
    private int IncreaseattackPlayer;

    private float IncreasehpPlayer;

    private int IncreasearmorPlayer;

    /// <summary>
    /// Percent bonuses gathered from jewel sockets, item specials, set tiers and pets; they are
    /// whole numbers divided by 100 when applied.
    /// </summary>
    private int percentAttack;

    private int percentHp;

    private int percentArmor;

    private int percentCrit;

    private int percentlifeSteal;

    private int percentcoinDrop;

    private int percentreturndame;

    private int percentEXP;

    /// <summary>
    /// The single tutorial pointer that Movetutorial tweens; it must exist before any Movetutorial
    /// call.
    /// </summary>
    private GameObject _tuto;

    public GameObject Tutorial;

    public GameObject Box1;

    public GameObject Equip;

    public GameObject CloseBag;

    public GameObject Box1Upgrade;

    public GameObject btnUpgradeIN;

    public GameObject btnCraftINON;

    public GameObject btnCraftIN;

    public GameObject HandTutorial;

    public GameObject box1Jewel;

    public GameObject BoxJewel1;

    public GameObject CloseUpgrade;

    public GameObject manTutorial;

    public Transform[] pointInstanceMan;

    /// <summary>
    /// The guide character spawned under pointInstanceMan[0]; it is destroyed when a tutorial step
    /// is reached and spawned again on panel close.
    /// </summary>
    private GameObject mantuto;

    public GameObject pointRed;

    /// <summary>
    /// Set in Start when any daily bonus entry is -1 or 0; SetTimeServer shows the daily rewards
    /// popup only while this holds.
    /// </summary>
    private bool isGetAll;

    private GameObject AudioC;

    private int randomMusic;

    public AudioClip[] AudioClipClip;

    public GameObject SystemGiftCode;

    public GameObject[] arrButtonAdd;

    public GameObject[] _pets;

    public GameObject _systemPet;

    public GameObject _effectSet;

    private GameObject Loading;

    public static bool isLoginSuccess;

    /// <summary>
    /// Power score computed at the end of SetInfoPlayer, then sent to the server and handed to the
    /// PVP selector.
    /// </summary>
    private int _powerPlayer;

    /// <summary>
    /// Integer parsed from the server reply; it is compared with GameManager._saveDay to detect a
    /// change.
    /// </summary>
    private int _timeNetwork;

    private GameObject _handtuto;

    /// <summary>
    /// Per set id (0..16), the number of worn pieces in GameManager.wear[1..4] carrying that id;
    /// Tinh turns these counts into set bonuses.
    /// </summary>
    private int[] dem = new int[17];

    /// <summary>
    /// Scratch arrays that hold one item's three jewel sockets (bonus amount, stat type, jewel id)
    /// while that item is summed.
    /// </summary>
    private int[] IncreaseItemJewel = new int[3];

    private int[] typeItemJewel = new int[3];

    private int[] ItemJewel = new int[3];

    /// <summary>
    /// Row i holds five rising goals for mission i, and GameManager.receive[i] counts the claimed
    /// tiers. Update therefore tests MaxClip[i] against row[receive[i]]. Example: receive[0]=2 and
    /// MaxClip[0]=2500 compares against 2000, so a reward is pending.
    /// </summary>
    private int[][] maxOfMax = new int[][]
     {
         new int[]
         {
             100,
             500,
             2000,
             5000,
             20000
         },
         new int[]
         {
             5,
             10,
             15,
             25,
             35
         },
         new int[]
         {
             1,
             10,
             25,
             50,
             100
         },
         new int[]
         {
             5,
             10,
             30,
             60,
             90
         },
         new int[]
         {
             10,
             20,
             50,
             100,
             500
         },
         new int[]
         {
             5,
             20,
             100,
             500,
             1000
         },
         new int[]
         {
             20000,
             50000,
             100000,
             250000,
             500000
         },
         new int[]
         {
             2,
             7,
             30,
             70,
             120
         },
         new int[]
         {
             10,
             50,
             200,
             500,
             1000
         }
     };
    /// <summary>
    /// One goal per daily mission, checked against MaxClipDaily[j] only while receiveDaily[j] is
    /// still 0.
    /// </summary>
    private int[] maxOfMaxDaily = new int[]
    {
        3,
        5,
        10,
        2,
        200,
        5,
        5,
        7
    };

    /// <summary>
    /// Find the audio object and play a random menu track
    /// </summary>
    private void Awake()
    {
        // The scene must contain an object tagged Audio that carries an AudioSource; otherwise the
        // following GetComponent calls fail.
        AudioC = GameObject.FindGameObjectWithTag("Audio");
        GameManager.isMSGamePlay = false;
        // The integer Random.Range excludes its upper bound, so this yields 0 or 1, and
        // AudioClipClip needs at least two clips.
        randomMusic = UnityEngine.Random.Range(0, 2);
        AudioC.GetComponent<AudioSource>().clip = this.AudioClipClip[this.randomMusic];
        AudioC.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Set type tutorial while check game not run tutorial
    /// </summary>
    private void Start()
    {

        // isLoginSuccess is static, so after one successful sign-in later menu loads skip
        // authentication; a failed attempt is retried on the next Start.
        if (!isLoginSuccess)
        {
            Social.localUser.Authenticate(success =>
            {
                if (success)
                {
                    isLoginSuccess = true;
                    Debug.Log("You've successfully logged in");

                }
                else
                {
                    Debug.Log("Login failed for some reason");

                }
            });
        }
        // Players above level 2 are moved past every tutorial step handled below (0 to 3), which
        // also satisfies the Tutorial > 3 checks later on.
        if ((int)GameManager.lvPlayer > 2)
        {
            GameManager.Tutorial = 10;
        }
        // Grants one starting Ruby jewel. The id counter is bumped first so the jewel gets a new
        // id, and JewelStart then blocks any repeat grant.
        if (GameManager.JewelStart == 0)
        {
            GameManager.CountListJewels++;
            DataController.JewelBags.Add(InfoJewel.Create(GameManager.CountListJewels, 0, 0, 8, 5, "Ruby", DataController.JewelBags.Count, 1));
            GameManager.JewelStart++;
        }
        // Restores normal time flow, since WaitForSeconds in Tutorial1 and the colour flashes runs
        // on scaled time.
        Time.timeScale = 1f;
        // Must run before any PVP click, because OnclickPVP passes the _powerPlayer computed here.
        SetInfoPlayer();
        GameManager.MaxClip[3] = (int)GameManager.key_stage;
        GameManager.MaxClip[1] = (int)GameManager.lvPlayer;
        // CoinMission only ever rises. Example: CoinMission 500 with totalCoin 300 stays 500, so
        // MaxClip[6] tracks the highest coin total seen.
        if (GameManager.CoinMission < (int)GameManager.totalCoin)
        {
            GameManager.CoinMission = (int)GameManager.totalCoin;
        }
        GameManager.MaxClip[6] = GameManager.CoinMission;
        // Tutorial steps 0 to 3 each lock the add buttons, clear TutorialNoSave and spawn the
        // guide. Step 0 points at Play after a delay; steps 1, 2 and 3 place the pointer on the
        // bag, upgrade and craft buttons.
        if (GameManager.Tutorial == 0)
        {
            LockButtonAdd();
            GameManager.TutorialNoSave = 0;
            mantuto = Instantiate(manTutorial, pointInstanceMan[0].position, Quaternion.identity);
            mantuto.transform.parent = pointInstanceMan[0];
            StartCoroutine(Tutorial1());
        }
        else if (GameManager.Tutorial == 1)
        {
            LockButtonAdd();
            GameManager.TutorialNoSave = 0;
            mantuto = Instantiate(manTutorial, pointInstanceMan[0].position, Quaternion.identity);
            mantuto.transform.parent = pointInstanceMan[0];
            // Raises the guide 1.5 units above its anchor; step 0 leaves it at the anchor itself.
            mantuto.transform.localPosition = new Vector3(0f, 1.5f, 0f);
            _tuto = Instantiate(Tutorial, btnBag.transform.position, Quaternion.identity);
        }
        else if (GameManager.Tutorial == 2)
        {
            LockButtonAdd();
            GameManager.TutorialNoSave = 0;
            mantuto = Instantiate(manTutorial, pointInstanceMan[0].position, Quaternion.identity);
            mantuto.transform.parent = pointInstanceMan[0];
            mantuto.transform.localPosition = new Vector3(0f, 1.5f, 0f);
            _tuto = Instantiate(Tutorial, btnUpgrade.transform.position, Quaternion.identity);
        }
        else if (GameManager.Tutorial == 3)
        {
            LockButtonAdd();
            GameManager.TutorialNoSave = 0;
            mantuto = Instantiate(manTutorial, pointInstanceMan[0].position, Quaternion.identity);
            mantuto.transform.parent = pointInstanceMan[0];
            mantuto.transform.localPosition = new Vector3(0f, 1.5f, 0f);
            _tuto = Instantiate(Tutorial, btnCraft.transform.position, Quaternion.identity);
        }
        isGetAll = false;
        // A single -1 or 0 entry is enough to mark daily rewards as still collectable.
        for (int i = 0; i < GameManager.BonusDailyRewards.Length; i++)
        {
            if (GameManager.BonusDailyRewards[i] == -1 || GameManager.BonusDailyRewards[i] == 0)
            {
                isGetAll = true;
            }
        }
        // countSetTime is static, so the server time is fetched only on the first menu Start of a
        // run after the tutorial. On that pass the else branch is skipped, so the PVP selector
        // does not reopen.
        if (GameManager.countSetTime == 0 && GameManager.Tutorial > 3)
        {
            // A loading overlay covers the menu until GetTimeServer destroys it on either the
            // success or the error path.
            Loading = Instantiate(Resources.Load("UI/LoadingPVP"), new Vector3(0, 0, -2), Quaternion.identity) as GameObject;
            StartCoroutine(GetTimeServer());
            GameManager.countSetTime = GameManager.countSetTime + 1;
        }
        else if (GameManager.IsPVP == 1)
        {
            Instantiate(Resources.Load("UI/SelectPVP"), Vector3.zero, Quaternion.identity);
        }
    }

    IEnumerator GetTimeServer()
    {
        // Requests the server time value; a failed request only shows notice type 2, and the daily
        // logic is skipped.
        string uploadUrl = "http://game-backend.example/PvPBattle.php?time";
        WWW w = new WWW(uploadUrl);
        yield return w;
        if (w.error != null)
        {
            Notifice(2);
            if (Loading != null)
            {
                Destroy(Loading);
            }
        }
        else
        {
            if (Loading != null)
            {
                Destroy(Loading);
            }

            // The reply body must be a plain integer, since int.Parse throws on anything else and
            // SetTimeServer would then not run.
            _timeNetwork = int.Parse(w.text);
            SetTimeServer();
        }
    }

    private void SetTimeServer()
    {
        // A changed server value resets daily progress and one daily bonus slot, then stores the
        // new value so the reset happens once per change.
        if (_timeNetwork != GameManager._saveDay)
        {
            RefreshMisionDaily();
            GameManager._saveDay = _timeNetwork;
        }
        // The popup is offered at most once per run (CountDailyRewards is incremented at the end
        // either way), only after the tutorial, and only while a bonus entry is collectable.
        if ((int)GameManager.CountDailyRewards == 0 && GameManager.Tutorial > 3 && isGetAll)
        {

            if (GameManager._hasNetwork)
            {
                GameObject DailyReward = Instantiate(Resources.Load("UI/DailyRewards"), Vector3.zero, Quaternion.identity) as GameObject;
                DailyReward.GetComponent<DailyRewards>()._time = _timeNetwork;
                // A stored value of 0 is treated as "never set" and is replaced by the server
                // value.
                if (GameManager._saveDay == 0)
                {
                    GameManager._saveDay = _timeNetwork;
                }
                if (_timeNetwork != GameManager._saveDay)
                {
                    RefreshMisionDaily();
                    GameManager._saveDay = _timeNetwork;
                }
            }
            else
            {
                // Without a known connection, fetches a web page and requires a known marker text
                // in it. An empty page, a missing marker or any exception counts as offline.
                try
                {
                    if (CheckMyConnection.GetHtmlFromUri("http://google.com") == string.Empty || !CheckMyConnection.GetHtmlFromUri("http://google.com").Contains("schema.org/WebPage"))
                    {
                        Notifice(2);
                        GameManager._hasNetwork = false;

                    }
                    else
                    {
                        GameManager._hasNetwork = true;
                        GameObject DailyReward = Instantiate(Resources.Load("UI/DailyRewards"), Vector3.zero, Quaternion.identity) as GameObject;
                        DailyReward.GetComponent<DailyRewards>()._time = _timeNetwork;
                        if (GameManager._saveDay == 0)
                        {
                            GameManager._saveDay = _timeNetwork;
                        }
                        if (_timeNetwork != GameManager._saveDay)
                        {
                            RefreshMisionDaily();
                            GameManager._saveDay = _timeNetwork;
                        }
                    }
                }
                catch (System.Exception)
                {
                    Notifice(2);
                    GameManager._hasNetwork = false;

                }
            }
            // Increments even when no popup was shown, so a failed connectivity check is not
            // retried until CountDailyRewards is cleared.
            GameManager.CountDailyRewards = GameManager.CountDailyRewards + 1;

        }
    }
    /// <summary>
    /// Spawns the shared notice prefab in front of the menu at z -2; typeNoti selects which message
    /// NotificeController shows.
    /// </summary>
    private void Notifice(int typeNoti)
    {
        GameObject _notice = Instantiate(Resources.Load("UI/Notifice"), new Vector3(0, 1, -2), Quaternion.identity) as GameObject;
        _notice.GetComponent<NotificeController>().type = typeNoti;
    }
    void ProcessAuthentication(bool success)
    {
        if (success)
        {
            Debug.Log("Authenticated, checking achievements");
        }
        else
        {
            Debug.Log("Failed to authenticate");
        }
    }
    /// <summary>
    /// When the app resumes (statusPause false) after being marked offline, repeats the same
    /// page-and-marker connectivity probe to update _hasNetwork.
    /// </summary>
    private void OnApplicationPause(bool statusPause)
    {
        if (!statusPause)
        {
            if (!GameManager._hasNetwork)
            {
                try
                {
                    if (CheckMyConnection.GetHtmlFromUri("http://google.com") == string.Empty || !CheckMyConnection.GetHtmlFromUri("http://google.com").Contains("schema.org/WebPage"))
                    {
                        GameManager._hasNetwork = false;
                    }
                    else
                    {
                        GameManager._hasNetwork = true;
                    }
                }
                catch (System.Exception)
                {
                    GameManager._hasNetwork = false;

                }
            }
        }
    }
    /// <summary>
    /// Turns off the colliders of the add buttons so they cannot be tapped during the tutorial;
    /// every entry needs a BoxCollider.
    /// </summary>
    public void LockButtonAdd()
    {
        for (int i = 0; i < arrButtonAdd.Length; i++)
        {
            arrButtonAdd[i].GetComponent<BoxCollider>().enabled = false;

        }
    }
    public void RefreshMisionDaily()
    {
        // The loop is bounded by MaxClipDaily.Length but also writes receiveDaily, so receiveDaily
        // must be at least as long.
        for (int i = 0; i < GameManager.MaxClipDaily.Length; i++)
        {
            GameManager.receiveDaily[i] = 0;
            GameManager.MaxClipDaily[i] = 0;
        }
        // Unlocks only the first -1 slot per call by setting it to 0. Example: [1,1,-1,-1] becomes
        // [1,1,0,-1], and the 0 entry then makes isGetAll true.
        for (int i = 0; i < GameManager.BonusDailyRewards.Length; i++)
        {
            if (GameManager.BonusDailyRewards[i] == -1)
            {
                GameManager.BonusDailyRewards[i] = 0;
                break;
            }

        }
    }

    /// <summary>
    /// Show the tutorial pointer on the play button after a short delay
    /// </summary>
    private IEnumerator Tutorial1()
    {
        // The pointer spawned here is not stored in _tuto, so Movetutorial cannot move it.
        yield return new WaitForSeconds(2f);
        Instantiate(Tutorial, btnPlay.transform.position, Quaternion.identity);
    }

    /// <summary>
    /// Create or delete notice red point in mission section.
    /// Show or hide owned pets
    /// Change Coin's quantity text
    /// Change Gem's quantity text
    /// </summary>
    private void Update()
    {
        bool hasReward = false;
        // Stops at the first pending reward. Both loops feed the same flag, so either a mission
        // tier or a daily goal turns the red point on.
        for (int i = 0; i < this.maxOfMax.Length; i++)
        {
            // receive[i] < 5 is evaluated first, which keeps the lookup inside the five-entry row;
            // MaxClip and receive need at least nine entries.
            if (GameManager.receive[i] < 5 && GameManager.MaxClip[i] >= this.maxOfMax[i][GameManager.receive[i]])
            {
                hasReward = true;
                break;
            }
        }
        for (int j = 0; j < this.maxOfMaxDaily.Length; j++)
        {
            if (GameManager.receiveDaily[j] == 0 && GameManager.MaxClipDaily[j] >= this.maxOfMaxDaily[j])
            {
                hasReward = true;
                break;
            }
        }
        if (hasReward == true)
        {
            this.pointRed.SetActive(true);
        }
        else
        {
            this.pointRed.SetActive(false);
        }
        // Shows a pet when its level is above zero; _pets must have at least as many entries as
        // levelPets.
        for (int i = 0; i < GameManager.levelPets.Length; i++)
        {
            if (GameManager.levelPets[i] > 0)
            {
                _pets[i].SetActive(true);
            }
            else
            {
                _pets[i].SetActive(false);
            }
        }
        // Rewritten every frame, so coin and gem changes made anywhere appear without an explicit
        // refresh.
        this.texhMeshCoin.text = GameManager.totalCoin.ToString();
        this.texhMeshGem.text = GameManager.totalGem.ToString();
    }
    /// <summary>
    /// Opens the pet panel after the shared button sound.
    /// </summary>
    private void OnclickPet()
    {
        AudioController.Instance.SoundbuttonAll();

        _systemPet.SetActive(true);
    }
    public void OnclickPlay()
    {
        AudioController.Instance.SoundbuttonAll();

        Player.GetComponent<PlayerMenu>().PlayerRun();
        // Clearing IsPVP keeps the next menu Start from reopening the PVP selector.
        GameManager.IsPVP = 0;

        // The third pet plays its looping "move" animation along with the player run, but only
        // when it is present and visible.
        if (_pets[2] != null && _pets[2].activeSelf)
        {
            _pets[2].GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "move", true);
        }
    }
    /// <summary>
    /// Check login and player's level; at level 15 or more open PVP selection, otherwise notify the user
    /// </summary>
    public void OnclickPVP()
    {
        AudioController.Instance.SoundbuttonAll();

        // The same login test as PostPower's, plus a user id longer than three characters.
        if (GameManager.isLogin == 1 && GameManager._typeLogin != 2 && GameManager.userID.Length > 3)
        {
            if (GameManager.lvPlayer >= 15)
            {
                GameObject _systemSelect = Instantiate(Resources.Load("UI/SelectPVP"), Vector3.zero, Quaternion.identity) as GameObject;
                // Hands the selector the power score last computed by SetInfoPlayer.
                _systemSelect.GetComponent<SystemPVP>()._power = _powerPlayer;

            }
            else
            {
                GameObject _notice = Instantiate(Resources.Load("UI/Notifice"), new Vector3(0, 1, -2), Quaternion.identity) as GameObject;
                // Notice type 9 is shown when the level is below 15.
                _notice.GetComponent<NotificeController>().type = 9;
            }
        }
        else
        {
            // Picks the message language from the device language: Vietnamese devices get the
            // Vietnamese text, all others get English.
            if (Application.systemLanguage == SystemLanguage.Vietnamese)
            {
                new MobileNativeMessage("Yêu cầu đăng nhập", "Bạn cần đăng nhập với Facebook hoặc Google để có thể vào PVP!");

            }
            else
            {
                new MobileNativeMessage("Login First", "Please login with Facebook or Google Account to play PVP Mode!");

            }
        }
    }

    /// <summary>
    /// Animation:Set active bag,shop,upgrade,mission, turn for the right and move button setting panel to right
    /// </summary>
    private void OnclickSettingBottom()
    {
        AudioController.Instance.SoundbuttonAll();

        // On the first tap the count is 0, so the buttons slide to local x 0 and Sound to local y
        // 0. The next tap spreads them to x 1.1, 2.1, up to 6.1, and Sound to y 1.1.
        if (countSettingBottom % 2 == 0)
        {
            this.btnSettingBottom.transform.DORotate(new Vector3(0f, 0f, 360f), 0.4f, RotateMode.FastBeyond360).SetEase(Ease.Linear);
            this.btnBag.transform.DOLocalMoveX(0f, 0.5f, false).SetEase(Ease.Linear);
            this.btnUpgrade.transform.DOLocalMoveX(0f, 0.5f, false).SetEase(Ease.Linear);
            this.btnCraft.transform.DOLocalMoveX(0f, 0.5f, false).SetEase(Ease.Linear);
            this.btnRank.transform.DOLocalMoveX(0f, 0.5f, false).SetEase(Ease.Linear);
            this.btnRate.transform.DOLocalMoveX(0f, 0.5f, false).SetEase(Ease.Linear);
            this.Sound.transform.DOLocalMoveY(0f, 0.5f, false).SetEase(Ease.Linear);
            this.btnGiftCode.transform.DOLocalMoveX(0f, 0.5f, false).SetEase(Ease.Linear);
        }
        else
        {
            this.btnSettingBottom.transform.DORotate(new Vector3(0f, 0f, -360f), 0.4f, RotateMode.FastBeyond360).SetEase(Ease.Linear);
            this.btnBag.transform.DOLocalMoveX(1.1f, 0.5f, false).SetEase(Ease.Linear);
            this.btnUpgrade.transform.DOLocalMoveX(2.1f, 0.5f, false).SetEase(Ease.Linear);
            this.btnCraft.transform.DOLocalMoveX(3.1f, 0.5f, false).SetEase(Ease.Linear);
            this.btnRank.transform.DOLocalMoveX(4.1f, 0.5f, false).SetEase(Ease.Linear);
            this.btnRate.transform.DOLocalMoveX(5.1f, 0.5f, false).SetEase(Ease.Linear);
            this.Sound.transform.DOLocalMoveY(1.1f, 0.5f, false).SetEase(Ease.Linear);
            this.btnGiftCode.transform.DOLocalMoveX(6.1f, 0.5f, false).SetEase(Ease.Linear);
        }
        countSettingBottom++;
    }

    /// <summary>
    /// Active shop's  item
    /// </summary>
    private void OnclickShop()
    {
        AudioController.Instance.SoundbuttonAll();

        this.SystemShop.SetActive(true);
        // Tab 0 is opened here, while OnClickAdd opens tab 1 of the same shop.
        this.SystemShop.GetComponent<SystemShopController>().OpenTab(0);
    }
    /// <summary>
    /// Run when User Click on bag button, run tutorial if open bag's tutorial
    /// and set acitve bag
    /// </summary>
    public void OnClickBag()
    {
        AudioController.Instance.SoundbuttonAll();

        this.SystemBag.SetActive(true);
        // Both flags must hold. The pointer then moves to Box1 (target 9) and the guide character
        // is removed.
        if (GameManager.Tutorial == 1 && GameManager.TutorialNoSave == 1)
        {
            Movetutorial(9);
            Destroy(mantuto);
        }
    }
    private void OnclickMission()
    {
        AudioController.Instance.SoundbuttonAll();

        // Creates a fresh mission panel from Resources on every tap rather than reusing one.
        Instantiate(Resources.Load("UI/SystemMission"), Vector3.zero, Quaternion.identity);
    }
    private void OnclickGift()
    {
        AudioController.Instance.SoundbuttonAll();

        // Clears the gift flag and hides the gift button, so the gift entry disappears once
        // opened.
        GameManager.Gift = 0;
        Instantiate(this.SystemGift, Vector3.zero, Quaternion.identity);
        this.btnGift.SetActive(false);
    }
    private void OnclickGiftCode()
    {
        AudioController.Instance.SoundbuttonAll();

        // Shows the gift code entry panel.
        this.SystemGiftCode.SetActive(true);
    }
    private void SetInfoPlayer()
    {
        // Only these totals are zeroed before the sums are rebuilt below.
        hpPlayer = 0;
        attackPlayer = 0;
        armorPlayer = 0;
        critPlayer = 0;
        percentHp = 0;
        percentAttack = 0;
        percentCrit = 0;
        percentArmor = 0;
        currenthpPlayer = 0;
        currentattackPlayer = 0;
        currentarmorPlayer = 0;
        IncreaseattackPlayer = 0;
        IncreasehpPlayer = 0;
        IncreasearmorPlayer = 0;

        // Six equipment slots are read from indexItem[0..5]; a value of -1 marks an empty slot.
        for (int i = 0; i < 6; i++)
        {
            if (GameManager.indexItem[i] != -1)
            {

                itemAll = DataController.GetListItemByID(GameManager.indexItem[i]);
                hpPlayer = hpPlayer + itemAll.Information.hp;
                attackPlayer = attackPlayer + itemAll.Information.attack;
                armorPlayer = armorPlayer + itemAll.Information.armor;
                critPlayer = critPlayer + itemAll.Information.crit;
                IncreaseItemJewel[0] = itemAll.Information.Increase1;
                IncreaseItemJewel[1] = itemAll.Information.Increase2;
                IncreaseItemJewel[2] = itemAll.Information.Increase3;
                typeItemJewel[0] = itemAll.Information.typejewel1;
                typeItemJewel[1] = itemAll.Information.typejewel2;
                typeItemJewel[2] = itemAll.Information.typejewel3;
                ItemJewel[0] = itemAll.Information.jewel1;
                ItemJewel[1] = itemAll.Information.jewel2;
                ItemJewel[2] = itemAll.Information.jewel3;
                // Each socket with a nonzero jewel adds its bonus by type: 0 hp, 1 attack, 2
                // armor, 3 crit. Any other type adds nothing. Example: sockets (hp 5), (attack 3),
                // (empty) add 5 to percentHp and 3 to percentAttack.
                for (int j = 0; j < ItemJewel.Length; j++)
                {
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
                // The item special uses its own numbering, in which 2 is crit and 3 is armor,
                // reversed from the jewel types above. Codes 4 to 7 feed return damage, coin drop,
                // EXP and life steal.
                switch (itemAll.Information.numberSpecial)
                {
                    case 0:
                        percentHp += itemAll.Information.percentSpecial;
                        break;
                    case 1:
                        percentAttack += itemAll.Information.percentSpecial;
                        break;
                    case 2:
                        percentCrit += itemAll.Information.percentSpecial;
                        break;
                    case 3:
                        percentArmor += itemAll.Information.percentSpecial;
                        break;
                    case 4:
                        percentreturndame += itemAll.Information.percentSpecial;
                        break;
                    case 5:
                        percentcoinDrop += itemAll.Information.percentSpecial;
                        break;
                    case 6:
                        percentEXP += itemAll.Information.percentSpecial;
                        break;
                    case 7:
                        percentlifeSteal += itemAll.Information.percentSpecial;
                        break;
                }
            }

        }
        // Counts matches among wear[1..4] for each set id. Example: wear values 5, 5, 5, 2 add 3
        // to dem[5] and 1 to dem[2]; values outside 0..16 match nothing.
        for (int i = 0; i < dem.Length; i++)
        {
            if (i == GameManager.wear[1])
            {
                dem[i] += 1;
            }
            if (i == GameManager.wear[2])
            {
                dem[i] += 1;
            }
            if (i == GameManager.wear[3])
            {
                dem[i] += 1;
            }
            if (i == GameManager.wear[4])
            {
                dem[i] += 1;
            }

        }
        SystemBagController._isFull = false;
        // The set effect is shown when any set count exceeds 3.
        for (int i = 0; i < dem.Length; i++)
        {
            if (dem[i] > 3)
            {
                SystemBagController._isFull = true;
                break;
            }
        }
        if (SystemBagController._isFull)
        {
            _effectSet.SetActive(true);
        }
        else
        {
            _effectSet.SetActive(false);
        }
        // Tinh runs before the percent step, so the flat set bonuses are already in the Increase
        // fields that the percent shares are added to.
        Tinh();
        // Example: item hp 300 at level 10 gives 300 + 5420 + 1576 = 7296.
        currenthpPlayer = hpPlayer + (int)GameManager.lvPlayer * 542 + 1576;
        // Indexed by level - 1, so lvPlayer must be at least 1 and within arraydamagePlayer's
        // length.
        currentattackPlayer = attackPlayer + GameManager.arraydamagePlayer[(int)GameManager.lvPlayer - 1];
        // Example: item armor 20 at level 10 gives 20 + 11 + 40 = 71.
        currentarmorPlayer = armorPlayer + 11 + 4 * (int)GameManager.lvPlayer;
        // The no-pet figures are taken before the pet percents are added. Integer division
        // truncates: attack 250 at 15 percent gives 3750 / 100 = 37.
        int _IncreaseattackPlayerNoPet = IncreaseattackPlayer + currentattackPlayer * percentAttack / 100;
        float _IncreasehpPlayerNoPet = IncreasehpPlayer + (int)(currenthpPlayer * percentHp / 100);
        // Pet 0 raises the hp percent and pet 1 the attack percent, each by IncreasePet[pet][its
        // level]; armor gets no pet bonus.
        if (GameManager.levelPets[0] > 0)
        {
            percentHp = percentHp + GameManager.IncreasePet[0][GameManager.levelPets[0]];
        }
        if (GameManager.levelPets[1] > 0)
        {
            percentAttack = percentAttack + GameManager.IncreasePet[1][GameManager.levelPets[1]];
        }
        IncreaseattackPlayer = IncreaseattackPlayer + currentattackPlayer * percentAttack / 100;
        IncreasehpPlayer = IncreasehpPlayer + (int)(currenthpPlayer * percentHp / 100);
        IncreasearmorPlayer = IncreasearmorPlayer + currentarmorPlayer * percentArmor / 100;
        GameManager.HpPlayer = currenthpPlayer + IncreasehpPlayer;
        GameManager.HpPlayerNoPet = currenthpPlayer + _IncreasehpPlayerNoPet;
        GameManager.DamagePlayer = currentattackPlayer + IncreaseattackPlayer;
        GameManager.DamagePlayerNoPet = currentattackPlayer + _IncreaseattackPlayerNoPet;
        GameManager.ArmorPlayer = currentarmorPlayer + IncreasearmorPlayer;
        // Crit is the item crit plus the percent crit, added directly with no scaling.
        GameManager.CritPlayer = critPlayer + percentCrit;
        GameManager.BonusCoinDrop = percentcoinDrop;
        GameManager.BonusExp = percentEXP;
        GameManager.BonusReturnDame = percentreturndame;
        GameManager.BonusLifesteal = percentlifeSteal;
        // Power = hp/10 truncated + damage*3 + armor + crit*100. Example: hp 8000, damage 300,
        // armor 70, crit 5 gives 800 + 900 + 70 + 500 = 2270.
        _powerPlayer = (int)((int)((float)GameManager.HpPlayer / 10f) + (int)GameManager.DamagePlayer * 3 + (int)GameManager.ArmorPlayer + (float)GameManager.CritPlayer * 100f);
        // Uploads the score only for logged-in players whose _typeLogin is not 2.
        if (GameManager.isLogin == 1 && GameManager._typeLogin != 2)
        {
            Debug.Log(GameManager.userID);

            StartCoroutine(PostPower(GameManager.userID, _powerPlayer));
        }
    }
    /// <summary>
    /// Posts the user id, level and power as form fields; the reply or error is only logged and
    /// nothing depends on it.
    /// </summary>
    IEnumerator PostPower(string userId, int powerPlayer)
    {
        WWWForm form = new WWWForm();
        form.AddField("updateLevelUser", "");
        form.AddField("userID", userId);
        form.AddField("level", (int)GameManager.lvPlayer);
        form.AddField("power", powerPlayer);
        string uploadUrl = "http://game-backend.example/PvPBattle.php";
        WWW w = new WWW(uploadUrl, form);
        yield return w;
        if (w.error != null)
        {
            Debug.Log(w.error);
        }
        else
        {
            Debug.Log(w.text);
        }
    }
    public void OnclickUpgrade()
    {
        AudioController.Instance.SoundbuttonAll();

        this.systemUpgrade.SetActive(true);
        // Opens the upgrade tab (0) and records it in IdtabUpgrade; OnclickCraft does the same
        // with tab 1.
        this.systemUpgrade.GetComponent<SystemUpgradeController>().OnClickTapUpandCraft(0);
        GameManager.IdtabUpgrade = 0;
        // At tutorial step 2 the pointer moves to Box1Upgrade (target 3) and the guide is removed.
        // The craft step uses the same target.
        if (GameManager.Tutorial == 2 && GameManager.TutorialNoSave == 1)
        {
            Movetutorial(3);
            Destroy(mantuto);
        }
    }
    public void OnclickCraft()
    {
        AudioController.Instance.SoundbuttonAll();

        this.systemUpgrade.SetActive(true);
        this.systemUpgrade.GetComponent<SystemUpgradeController>().OnClickTapUpandCraft(1);
        GameManager.IdtabUpgrade = 1;
        if (GameManager.Tutorial == 3 && GameManager.TutorialNoSave == 1)
        {
            Movetutorial(3);
            Destroy(mantuto);
        }
    }
    /// <summary>
    /// Each set id pays one tier for a count of 2, 3 or 4; any other count pays nothing. Tiers
    /// replace each other rather than stack: set 0 at 4 pieces gives +15 armor and +500 hp, not 200
    /// + 500 hp. Besides flat stats, some tiers add to coin drop, crit or life steal percents.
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
                            IncreasehpPlayer += 200;
                            break;
                        case 3:
                            IncreasehpPlayer += 200;
                            IncreasearmorPlayer += 15;
                            break;
                        case 4:
                            IncreasearmorPlayer += 15;
                            IncreasehpPlayer += 500;
                            break;
                    }
                    break;
                case 1:
                    switch (dem[1])
                    {
                        case 2:
                            IncreasehpPlayer += 500;
                            break;
                        case 3:
                            IncreasehpPlayer += 500;
                            IncreasearmorPlayer += 20;
                            break;
                        case 4:
                            IncreasehpPlayer += 500;
                            IncreasearmorPlayer += 45;
                            break;
                    }
                    break;
                case 2:
                    switch (dem[2])
                    {
                        case 2:
                            IncreaseattackPlayer += 100;
                            break;
                        case 3:
                            IncreaseattackPlayer += 100;
                            IncreasehpPlayer += 500;
                            break;
                        case 4:
                            IncreaseattackPlayer += 100;
                            IncreasehpPlayer += 1500;
                            break;
                    }
                    break;
                case 3:
                    switch (dem[3])
                    {
                        case 2:
                            IncreaseattackPlayer += 150;

                            break;
                        case 3:
                            IncreaseattackPlayer += 150;
                            IncreasehpPlayer += 1500;
                            break;
                        case 4:
                            IncreaseattackPlayer += 150;
                            IncreasehpPlayer += 1500;
                            percentcoinDrop += 20;
                            break;
                    }
                    break;
                case 4:
                    switch (dem[4])
                    {
                        case 2:
                            IncreasearmorPlayer += 30;
                            break;
                        case 3:
                            IncreasearmorPlayer += 80;
                            break;
                        case 4:
                            IncreasearmorPlayer += 80;
                            IncreasehpPlayer += 2500;
                            break;
                    }
                    break;
                case 5:
                    switch (dem[5])
                    {
                        case 2:
                            IncreaseattackPlayer += 200;
                            break;
                        case 3:
                            IncreaseattackPlayer += 500;
                            break;
                        case 4:
                            IncreaseattackPlayer += 500;
                            percentCrit += 5;
                            break;
                    }
                    break;
                case 6:
                    switch (dem[6])
                    {
                        case 2:
                            IncreasehpPlayer += 3000;
                            break;
                        case 3:
                            IncreasehpPlayer += 3000;
                            IncreaseattackPlayer += 400;
                            break;
                        case 4:
                            IncreasehpPlayer += 3000;
                            IncreaseattackPlayer += 400;
                            percentlifeSteal += 2;
                            break;
                    }
                    break;
                case 7:
                    switch (dem[7])
                    {
                        case 2:
                            IncreaseattackPlayer += 500;
                            break;
                        case 3:
                            IncreaseattackPlayer += 500;
                            percentCrit += 5;
                            break;
                        case 4:
                            IncreaseattackPlayer += 500;
                            percentCrit += 13;
                            break;
                    }
                    break;
                case 8:
                    switch (dem[8])
                    {
                        case 2:
                            IncreasearmorPlayer += 100;
                            break;
                        case 3:
                            IncreasearmorPlayer += 100;
                            IncreaseattackPlayer += 600;
                            break;
                        case 4:
                            IncreasearmorPlayer += 100;
                            IncreaseattackPlayer += 600;
                            IncreasehpPlayer += 5000;
                            break;
                    }
                    break;
                case 9:
                    switch (dem[9])
                    {
                        case 2:
                            IncreasehpPlayer += 6000;
                            break;
                        case 3:
                            IncreasehpPlayer += 6000;
                            IncreasearmorPlayer += 150;
                            break;
                        case 4:
                            IncreasehpPlayer += 6000;
                            IncreasearmorPlayer += 150;
                            percentcoinDrop += 50;
                            break;
                    }
                    break;
                case 10:
                    switch (dem[10])
                    {
                        case 2:
                            IncreaseattackPlayer += 800;
                            break;
                        case 3:
                            IncreaseattackPlayer += 1800;
                            break;
                        case 4:
                            IncreaseattackPlayer += 3300;
                            break;
                    }
                    break;
                case 11:
                    switch (dem[11])
                    {
                        case 2:
                            IncreasearmorPlayer += 250;
                            break;
                        case 3:
                            IncreasearmorPlayer += 250;
                            IncreasehpPlayer += 9000;
                            break;
                        case 4:
                            IncreasearmorPlayer += 250;
                            IncreasehpPlayer += 9000;
                            percentlifeSteal += 3;
                            break;
                    }
                    break;
                case 12:
                    switch (dem[12])
                    {
                        case 2:
                            IncreaseattackPlayer += 4000;
                            break;
                        case 3:
                            IncreaseattackPlayer += 4000;
                            IncreasehpPlayer += 15000;
                            break;
                        case 4:
                            IncreaseattackPlayer += 4000;
                            IncreasehpPlayer += 15000;
                            percentlifeSteal += 4;
                            break;
                    }
                    break;
                case 13:
                    switch (dem[13])
                    {
                        case 2:
                            IncreasehpPlayer += 20000;
                            break;
                        case 3:
                            IncreasehpPlayer += 45000;
                            break;
                        case 4:
                            IncreasehpPlayer += 45000;
                            percentlifeSteal += 5;
                            break;
                    }
                    break;
                case 14:
                    switch (dem[14])
                    {
                        case 2:
                            IncreaseattackPlayer += 10000;
                            break;
                        case 3:
                            IncreaseattackPlayer += 10000;
                            IncreasehpPlayer += 40000;
                            break;
                        case 4:
                            IncreaseattackPlayer += 10000;
                            IncreasehpPlayer += 40000;
                            percentlifeSteal += 5;
                            break;
                    }
                    break;
                case 15:
                    switch (dem[15])
                    {
                        case 2:
                            IncreasearmorPlayer += 1000;
                            break;
                        case 3:
                            IncreasearmorPlayer += 1000;
                            IncreaseattackPlayer += 20000;
                            break;
                        case 4:
                            IncreasearmorPlayer += 1000;
                            IncreaseattackPlayer += 20000;
                            percentlifeSteal += 6;
                            break;
                    }
                    break;
                case 16:
                    switch (dem[16])
                    {
                        case 2:
                            IncreasehpPlayer += 100000;
                            break;
                        case 3:
                            IncreasehpPlayer += 100000;
                            IncreaseattackPlayer += 30000;
                            break;
                        case 4:
                            IncreasehpPlayer += 100000;
                            IncreaseattackPlayer += 30000;
                            percentlifeSteal += 6;
                            break;
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Tweens _tuto to the chosen target in 0.5 s: 0 Equip (x and y only, z 0), 1 CloseBag, 2
    /// upgrade button, 3 Box1Upgrade, 4 btnUpgradeIN, 5 btnCraftINON, 6 btnCraftIN, 7 CloseUpgrade,
    /// 8 Play, 9 Box1. Other values do nothing.
    /// </summary>
    public void Movetutorial(int target)
    {
        switch (target)
        {
            case 0:
                this._tuto.transform.DOMove(new Vector3(this.Equip.transform.position.x, this.Equip.transform.position.y, 0f), 0.5f, false).SetEase(Ease.Linear);
                break;
            case 1:
                this._tuto.transform.DOMove(this.CloseBag.transform.position, 0.5f, false).SetEase(Ease.Linear);
                break;
            case 2:
                this._tuto.transform.DOMove(this.btnUpgrade.transform.position, 0.5f, false).SetEase(Ease.Linear);
                break;
            case 3:
                this._tuto.transform.DOMove(this.Box1Upgrade.transform.position, 0.5f, false).SetEase(Ease.Linear);
                break;
            case 4:
                this._tuto.transform.DOMove(this.btnUpgradeIN.transform.position, 0.5f, false).SetEase(Ease.Linear);
                break;
            case 5:
                this._tuto.transform.DOMove(this.btnCraftINON.transform.position, 0.5f, false).SetEase(Ease.Linear);
                break;
            case 6:
                this._tuto.transform.DOMove(this.btnCraftIN.transform.position, 0.5f, false).SetEase(Ease.Linear);
                break;
            case 7:
                this._tuto.transform.DOMove(this.CloseUpgrade.transform.position, 0.5f, false).SetEase(Ease.Linear);
                break;
            case 8:
                this._tuto.transform.DOMove(this.btnPlay.transform.position, 0.5f, false).SetEase(Ease.Linear);
                break;
            case 9:
                this._tuto.transform.DOMove(this.Box1.transform.position, 0.5f, false).SetEase(Ease.Linear);
                break;

        }

    }
    /// <summary>
    /// Spawns the guide at its anchor without the 1.5 raise used elsewhere.
    /// </summary>
    public void Instancemantutorialupgrade()
    {
        mantuto = Instantiate(manTutorial, pointInstanceMan[0].position, Quaternion.identity);
        mantuto.transform.parent = pointInstanceMan[0];
    }
    /// <summary>
    /// Closing the bag respawns the raised guide and sends the pointer to the upgrade button
    /// (target 2).
    /// </summary>
    public void OnclickCloseBag()
    {
        AudioController.Instance.SoundbuttonAll();

        this.SystemBag.SetActive(false);
        mantuto = Instantiate(manTutorial, pointInstanceMan[0].position, Quaternion.identity);
        mantuto.transform.parent = pointInstanceMan[0];
        mantuto.transform.localPosition = new Vector3(0, 1.5f, 0);
        Movetutorial(2);

    }
    /// <summary>
    /// The hand restarts from box1Jewel after each 1 s move to BoxJewel1, and SetLoops(-1) repeats
    /// it until DeleteHandAndInstance destroys it.
    /// </summary>
    public void InstanceHandTutoMove()
    {

        _handtuto = Instantiate(HandTutorial, box1Jewel.transform.position, Quaternion.identity);
        _handtuto.transform.DOMove(BoxJewel1.transform.position, 1f, false).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
    }
    /// <summary>
    /// Replaces the _tuto reference with a new pointer on the craft button, so later Movetutorial
    /// calls move this one.
    /// </summary>
    public void DeleteHandAndInstance()
    {
        Destroy(_handtuto);
        _tuto = Instantiate(Tutorial, btnCraftIN.transform.position, Quaternion.identity);
    }
    /// <summary>
    /// Closing the upgrade panel respawns the guide and sends the pointer to Play (target 8).
    /// </summary>
    public void OnclickCloseUpgrade()
    {
        AudioController.Instance.SoundbuttonAll();

        this.systemUpgrade.SetActive(false);
        mantuto = Instantiate(manTutorial, pointInstanceMan[0].position, Quaternion.identity);
        mantuto.transform.parent = pointInstanceMan[0];
        Movetutorial(8);
    }
    /// <summary>
    /// Closes the bag and upgrade panels and opens shop tab 1 over them.
    /// </summary>
    private void OnClickAdd()
    {
        AudioController.Instance.SoundbuttonAll();

        SystemShop.SetActive(true);
        SystemBag.SetActive(false);
        systemUpgrade.SetActive(false);
        SystemShop.GetComponent<SystemShopController>().OpenTab(1);
    }
    /// <summary>
    /// Plays the error sound and flashes the coin text red; Update changes only the text, so the
    /// color is restored by the coroutine alone.
    /// </summary>
    public void ChangeColortextCoin()
    {
        AudioController.Instance.SoundError();

        StartCoroutine(ChangeCoin());

    }
    public void ChangeColortextGem()
    {
        AudioController.Instance.SoundError();

        StartCoroutine(ChangeGem());
    }
    /// <summary>
    /// Red for 0.25 s of scaled time, then white again.
    /// </summary>
    IEnumerator ChangeCoin()
    {
        texhMeshCoin.color = new Color(1, 0, 0, 1);
        yield return new WaitForSeconds(0.25f);
        texhMeshCoin.color = new Color(1, 1, 1, 1);
    }
    IEnumerator ChangeGem()
    {
        texhMeshGem.color = new Color(1, 0, 0, 1);
        yield return new WaitForSeconds(0.25f);
        texhMeshGem.color = new Color(1, 1, 1, 1);
    }
    /// <summary>
    /// Sets the rate flag right after the request, whether or not the rating prompt could be shown.
    /// </summary>
    public void OpenRate()
    {
        UniRate.Instance.RateIfNetworkAvailable();
        GameManager.rate = 1;
    }
    /// <summary>
    /// Casts the active social platform to the Google Play Games one; with any other platform
    /// active the cast throws.
    /// </summary>
    public void ShowRank()
    {
        ((GooglePlayGames.PlayGamesPlatform)Social.Active).ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
    }
    /// <summary>
    /// Delegates purchase restoration to InappController.
    /// </summary>
    public void Restore()
    {
        InappController.RestorePurchases();
    }
}
