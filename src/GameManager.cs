/*
 * Holds shared game state as static fields of the partial GameManager class, so any code can read
 * or write them without an instance. Combat stats and rewards use the anti-cheat obscured types,
 * which keep values encoded in memory, while counters, ids and flags stay plain ints and bools.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public partial class GameManager
{
    public static int rate, idWeapon, isLogin, checkLoginFirst, DayRefreshItem;

    public static ObscuredInt expPlayer;

    public static int CountList, CountListJewels, checkItemRefresh, CoinMission,
        JewelStart, InstanceItem, TimeDailyStart, TimeDailyEnd, TimeRefreshItem, _saveDay, idMap, countAds,
        MyRanking, isBlock;

    public static bool _hasNetwork;

    public static ObscuredInt DamagePlayer, DamagePlayerNoPet;

    public static ObscuredFloat CritPlayer, HpPlayer, HpPlayerNoPet;

    public static ObscuredInt ArmorPlayer;

    /// <summary>
    /// A second stat set, separate from the player fields above, adding lifesteal and return-damage
    /// fields.
    /// </summary>
    public static ObscuredInt DamagePlayerEnemyPVP;
    public static ObscuredFloat CritPlayerEnemyPVP, HpPlayerEnemyPVP;
    public static ObscuredInt ArmorPlayerEnemyPVP, LifestealPlayerEnemyPVP, ReturnDamePlayerEnemyPVP;


    public static bool isFull, Stop;
    public static ObscuredInt IdtabUpgrade;

    public static bool isCrit, isCritPlayerEnemyPVP;

    public static ObscuredInt BonusGift, BonusCoinDrop, coinDropfollowStage, BonusExp, BonusReturnDame,
        BonusLifesteal, TutorialNoSave, numberCombo;

    public static bool isWin;
    public static ObscuredInt Gift, CountItemDrop, CountJewelDrop;
}
