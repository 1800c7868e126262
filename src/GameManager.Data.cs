/*
 * Holds the game's shared static state and lookup tables. Coins, gems, levels and stages are
 * ObscuredInt from the anti-cheat library, which converts to and from int, so code such as
 * DialogJewelController can add to totalCoin directly. The int arrays stage gems for crafting and
 * merging between DragJewels, DialogJewelController and the upgrade screen. The sprite-name, stat
 * and set-text tables are built once by static initializers through the helpers at the end. Many
 * tables are indexed by an item's level or colour, so their lengths must match the level counts
 * DataController uses.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public partial class GameManager
{
    /// <summary>
    /// DataController casts Water and Fire to int for an item's gem-slot types: weapons and type-3
    /// items get Fire, all others Water.
    /// </summary>
    public enum TypeElement { Water, Fire, Thunder, Earth }

    // A new game: level 1 at stage 1, some coins and gems, the tutorial from its start.
    public static ObscuredInt totalCoin = 2000, totalGem = 50, lvPlayer = 1, key_stage = 1, key_VIP = 0,
        stage = 1, CountDailyRewards = 0;

    /// <summary>
    /// When key_sound is 1, AudioController plays effects; when it is 0, both effects and music are
    /// muted. An idItem of -1 means no item is selected, which DialogJewelController checks before
    /// redrawing the item's gem slots.
    /// </summary>
    public static int Tutorial, key_sound = 1, typeWeapon, colorWeapon, idItem = -1, idPlayerPVP, IsPVP,
        isRefreshPVPBattle, numberBattlePVP, countSetTime, _typeLogin, RankHighest = int.MaxValue;

    public static string userID = string.Empty, Myname = string.Empty, MyCountry = string.Empty;

    public static bool isMSGamePlay;

    public static List<GameObject> ListNoti = new List<GameObject>(), ListAllItem = new List<GameObject>(),
        ListAllItemUpgrade = new List<GameObject>(), ListJewels = new List<GameObject>(),
        AllEnemy = new List<GameObject>();

    // Item slots 0..5 (weapon, head, armor, gloves, shoes, wings); -1 is empty.
    public static int[] indexItem = { -1, -1, -1, -1, -1, -1 };
    /// <summary>
    /// Same six slots as indexItem, -1 when empty.
    /// </summary>
    public static int[] wear = { -1, -1, -1, -1, -1, -1 };
    public static int[] IndexType = { -1, -1, -1, -1, -1, -1 };

    public static int[] MaxClip = new int[10];
    public static int[] receive = new int[9];
    public static int[] MaxClipDaily = new int[8];
    public static int[] receiveDaily = new int[8];

    // -1 locked, 0 claimable, 1 received: all locked at the start; the first server day opens day 0.
    public static int[] BonusDailyRewards = Filled(28, -1);
    // -1 unused.
    public static int[] BonusGiftcode = Filled(46, -1);
    /// <summary>
    /// One entry per stage index, the same 215 as HesoHealth; -1 marks an unused entry.
    /// </summary>
    public static int[] idBonusMap = Filled(215, -1);
    /// <summary>
    /// One level for each of the three pets, matching the three rows of IncreasePet; a level above
    /// 20 would fall outside a row's 21 columns.
    /// </summary>
    public static int[] levelPets = new int[3];
    public static int[] wearEnemyPVP = new int[7];

    /// <summary>
    /// Gem IDs staged per item slot (0 to 2) or merge box (0 to 1), 0 when empty, as
    /// DragJewels.Unstage and DialogJewelController.ClearJoin reset them.
    /// </summary>
    public static int[] IdJewelss = new int[3];
    /// <summary>
    /// The staged gem's place in JewelBags for each item slot, -1 when empty; a sale shifts those
    /// places, so DialogJewelController redraws the staging after selling.
    /// </summary>
    public static int[] IdjewelCraft = { -1, -1, -1 };
    /// <summary>
    /// Percent bonus of the gem staged in each slot, 0 when empty.
    /// </summary>
    public static int[] IncreaseCraft = new int[3];
    /// <summary>
    /// A filled slot holds its own index, as DragJewels stores slot i as i; -1 when empty.
    /// </summary>
    public static int[] IndexposCraft = { -1, -1, -1 };
    /// <summary>
    /// Merge boxes 0 and 1 keep the staged gem's place in JewelBags, its type and its level, each
    /// -1 when empty; ClearJoin resets all three.
    /// </summary>
    public static int[] IdjewelJoin = { -1, -1 };
    public static int[] typeJoinJewel = { -1, -1 };
    public static int[] levelJoinJewel = { -1, -1 };

    /// <summary>
    /// The 46 codes line up with the 46 entries of BonusGiftcode, and a code's index is the
    /// typeOfBonus that BonusGiftCode shows; for example, index 20, vip, shows the VIP bundle text.
    /// </summary>
    public static string[] codeGame = new string[]
    {
        "gold50000", "gem100", "sword2", "wing0", "gemstones", "sword9", "sword8", "wing3", "pet", "gem500",
        "gold200000", "gem1000", "gem2000", "gem4000", "gold800000", "sword3", "sword5", "sword7", "wing4", "wing5",
        "vip", "set1", "set2", "set3", "set4", "set5", "set6", "set7", "set8", "level10",
        "level20", "level30", "level40", "level50", "stage10", "stage20", "stage30", "stage40", "stage50", "stage60",
        "stage70", "stage80", "stage90", "stage100", "gem6000", "level60"
    };

    // Pet bonus in percent by pet level 0..20: health and damage pets 2 a level, the attacking pet 5.
    public static int[][] IncreasePet = new int[][]
    {
        Steps(21, 0, 2),
        Steps(21, 0, 2),
        Steps(21, 0, 5)
    };

    // Player damage by level (index level - 1): 60 at level 1, 20 more each level.
    public static int[] arraydamagePlayer = Steps(100, 60, 20);
    // Boss type t (0..38) hits for 50 (t + 1); its health is 500 (t + 1) times HesoHealth[stage], so a new
    // player (60 damage) beats the stage-1 boss with 17 attacks.
    public static int[] damageEnemy = Steps(39, 50, 50);
    /// <summary>
    /// Health of boss type t before the stage factor; the last type, index 38, has 500 × 39 =
    /// 19500.
    /// </summary>
    public static int[] healthEnemy = Steps(39, 500, 500);
    /// <summary>
    /// Indexed by stage, 0 to 214: HesoHealth[10] is 2 and HesoHealth[214] is 458.96.
    /// </summary>
    public static float[] HesoHealth = Heso(215);

    /// <summary>
    /// Tints for item colours 0 to 4, white for 0, with colour 4 the purple tier BonusChest caps
    /// at; EquipmentController tints a rival's weapon glow with colorLight[Information.color].
    /// </summary>
    public static Color[] colorLight = new Color[]
    {
        new Color(1f, 1f, 1f, 1f),
        new Color(0.3f, 1f, 0.3f, 1f),
        new Color(0.3f, 0.6f, 1f, 1f),
        new Color(1f, 0.85f, 0.2f, 1f),
        new Color(0.8f, 0.3f, 1f, 1f)
    };
    /// <summary>
    /// Box frames, one per item colour 0 to 4: BorderBox0 to BorderBox4; the backgrounds below
    /// follow the same scheme.
    /// </summary>
    public static string[] nameBorderBox = Numbered("BorderBox", 5);
    public static string[] nameBgBox = Numbered("BgBox", 5);

    /// <summary>
    /// Weapon0 to Weapon10 cover the 11 weapon levels, like DataController's 11 weapon names. The
    /// clothes tables below have 17 entries each, one per clothes level, and ClothesPVP indexes
    /// them by levelID.
    /// </summary>
    public static string[] namespriteWeapon = Numbered("Weapon", 11);
    public static string[] namespriteHead = Numbered("Head", 17);
    public static string[] namespriteArmor = Numbered("Armor", 17);
    public static string[] namespriteGlove = Numbered("Glove", 17);
    public static string[] namespriteLeg = Numbered("Leg", 17);
    public static string[] namespriteWing = Numbered("Wing", 17);

    // By weapon level, then weapon kind (one kind).
    public static string[][] nameWeapon = new string[][]
    {
        new string[] { "Weapon0" }, new string[] { "Weapon1" }, new string[] { "Weapon2" }, new string[] { "Weapon3" },
        new string[] { "Weapon4" }, new string[] { "Weapon5" }, new string[] { "Weapon6" }, new string[] { "Weapon7" },
        new string[] { "Weapon8" }, new string[] { "Weapon9" }, new string[] { "Weapon10" }
    };
    public static string[][] nameWpShop = new string[][]
    {
        new string[] { "Wolf" }, new string[] { "Ugly and Beauty" }, new string[] { "The Oculus" }, new string[] { "Betrayal" },
        new string[] { "Thunder" }, new string[] { "Storm" }, new string[] { "Brutality" }, new string[] { "Nightglow" },
        new string[] { "Perdition" }, new string[] { "Seism" }, new string[] { "Illusion" }
    };

    // Gem sprites by type (Ruby, Emerald, Sapphies, Citrine), then gem level - 1.
    public static string[][] nameJewel = new string[][]
    {
        Numbered("Ruby", 5, 1),
        Numbered("Emerald", 5, 1),
        Numbered("Sapphies", 5, 1),
        Numbered("Citrine", 5, 1)
    };

    // Skill icons by weapon level + 1, three skills each.
    public static string[][] nameSkill = new string[][]
    {
        Numbered("Skill0_", 3), Numbered("Skill1_", 3), Numbered("Skill2_", 3), Numbered("Skill3_", 3),
        Numbered("Skill4_", 3), Numbered("Skill5_", 3), Numbered("Skill6_", 3), Numbered("Skill7_", 3),
        Numbered("Skill8_", 3), Numbered("Skill9_", 3), Numbered("Skill10_", 3), Numbered("Skill11_", 3)
    };

    // Set bonuses by set level, as SystemBagController adds them for 2, 3 and 4 pieces worn.
    public static string[] nameSetPos1 = new string[]
    {
        "2 items: +200 HP",
        "2 items: +500 HP",
        "2 items: +100 Attack",
        "2 items: +150 Attack",
        "2 items: +30 Armor",
        "2 items: +200 Attack",
        "2 items: +3000 HP",
        "2 items: +500 Attack",
        "2 items: +100 Armor",
        "2 items: +6000 HP",
        "2 items: +800 Attack",
        "2 items: +250 Armor",
        "2 items: +4000 Attack",
        "2 items: +20000 HP",
        "2 items: +10000 Attack",
        "2 items: +1000 Armor",
        "2 items: +100000 HP"
    };
    /// <summary>
    /// The same 17 set levels in Vietnamese, in the same order.
    /// </summary>
    public static string[] nameSetPos1VN = new string[]
    {
        "2 món: +200 Máu",
        "2 món: +500 Máu",
        "2 món: +100 Tấn công",
        "2 món: +150 Tấn công",
        "2 món: +30 Giáp",
        "2 món: +200 Tấn công",
        "2 món: +3000 Máu",
        "2 món: +500 Tấn công",
        "2 món: +100 Giáp",
        "2 món: +6000 Máu",
        "2 món: +800 Tấn công",
        "2 món: +250 Giáp",
        "2 món: +4000 Tấn công",
        "2 món: +20000 Máu",
        "2 món: +10000 Tấn công",
        "2 món: +1000 Giáp",
        "2 món: +100000 Máu"
    };
    public static string[] nameSetPos2 = new string[]
    {
        "3 items: +200 HP, +15 Armor",
        "3 items: +500 HP, +20 Armor",
        "3 items: +100 Attack, +500 HP",
        "3 items: +150 Attack, +1500 HP",
        "3 items: +80 Armor",
        "3 items: +500 Attack",
        "3 items: +3000 HP, +400 Attack",
        "3 items: +500 Attack, +5% Crit",
        "3 items: +100 Armor, +600 Attack",
        "3 items: +6000 HP, +150 Armor",
        "3 items: +1800 Attack",
        "3 items: +250 Armor, +9000 HP",
        "3 items: +4000 Attack, +15000 HP",
        "3 items: +45000 HP",
        "3 items: +10000 Attack, +40000 HP",
        "3 items: +1000 Armor, +20000 Attack",
        "3 items: +100000 HP, +30000 Attack"
    };
    public static string[] nameSetPos2VN = new string[]
    {
        "3 món: +200 Máu, +15 Giáp",
        "3 món: +500 Máu, +20 Giáp",
        "3 món: +100 Tấn công, +500 Máu",
        "3 món: +150 Tấn công, +1500 Máu",
        "3 món: +80 Giáp",
        "3 món: +500 Tấn công",
        "3 món: +3000 Máu, +400 Tấn công",
        "3 món: +500 Tấn công, +5% Chí mạng",
        "3 món: +100 Giáp, +600 Tấn công",
        "3 món: +6000 Máu, +150 Giáp",
        "3 món: +1800 Tấn công",
        "3 món: +250 Giáp, +9000 Máu",
        "3 món: +4000 Tấn công, +15000 Máu",
        "3 món: +45000 Máu",
        "3 món: +10000 Tấn công, +40000 Máu",
        "3 món: +1000 Giáp, +20000 Tấn công",
        "3 món: +100000 Máu, +30000 Tấn công"
    };
    public static string[] nameSetPos3 = new string[]
    {
        "4 items: +15 Armor, +500 HP",
        "4 items: +500 HP, +45 Armor",
        "4 items: +100 Attack, +1500 HP",
        "4 items: +150 Attack, +1500 HP, +20% Coin drop",
        "4 items: +80 Armor, +2500 HP",
        "4 items: +500 Attack, +5% Crit",
        "4 items: +3000 HP, +400 Attack, +2% Lifesteal",
        "4 items: +500 Attack, +13% Crit",
        "4 items: +100 Armor, +600 Attack, +5000 HP",
        "4 items: +6000 HP, +150 Armor, +50% Coin drop",
        "4 items: +3300 Attack",
        "4 items: +250 Armor, +9000 HP, +3% Lifesteal",
        "4 items: +4000 Attack, +15000 HP, +4% Lifesteal",
        "4 items: +45000 HP, +5% Lifesteal",
        "4 items: +10000 Attack, +40000 HP, +5% Lifesteal",
        "4 items: +1000 Armor, +20000 Attack, +6% Lifesteal",
        "4 items: +100000 HP, +30000 Attack, +6% Lifesteal"
    };
    public static string[] nameSetPos3VN = new string[]
    {
        "4 món: +15 Giáp, +500 Máu",
        "4 món: +500 Máu, +45 Giáp",
        "4 món: +100 Tấn công, +1500 Máu",
        "4 món: +150 Tấn công, +1500 Máu, +20% Vàng rơi",
        "4 món: +80 Giáp, +2500 Máu",
        "4 món: +500 Tấn công, +5% Chí mạng",
        "4 món: +3000 Máu, +400 Tấn công, +2% Hút máu",
        "4 món: +500 Tấn công, +13% Chí mạng",
        "4 món: +100 Giáp, +600 Tấn công, +5000 Máu",
        "4 món: +6000 Máu, +150 Giáp, +50% Vàng rơi",
        "4 món: +3300 Tấn công",
        "4 món: +250 Giáp, +9000 Máu, +3% Hút máu",
        "4 món: +4000 Tấn công, +15000 Máu, +4% Hút máu",
        "4 món: +45000 Máu, +5% Hút máu",
        "4 món: +10000 Tấn công, +40000 Máu, +5% Hút máu",
        "4 món: +1000 Giáp, +20000 Tấn công, +6% Hút máu",
        "4 món: +100000 Máu, +30000 Tấn công, +6% Hút máu"
    };

    /// <summary>
    /// Builds count names as prefix plus a number counting up from first: Numbered("Ruby", 5, 1)
    /// gives Ruby1 to Ruby5, so nameJewel[type][level - 1] finds RubyN for a level-N gem.
    /// </summary>
    static string[] Numbered(string prefix, int count, int first = 0)
    {
        string[] names = new string[count];
        for (int i = 0; i < count; i++)
        {
            names[i] = prefix + (first + i);
        }
        return names;
    }

    /// <summary>
    /// Arithmetic series start + step × i: arraydamagePlayer[9], for level 10, is 60 + 20 × 9 =
    /// 240, and IncreasePet[2][20] is 100.
    /// </summary>
    static int[] Steps(int count, int start, int step)
    {
        int[] values = new int[count];
        for (int i = 0; i < count; i++)
        {
            values[i] = start + step * i;
        }
        return values;
    }

    /// <summary>
    /// An array of count copies of value, used here to mark every entry -1.
    /// </summary>
    static int[] Filled(int count, int value)
    {
        int[] values = new int[count];
        for (int i = 0; i < count; i++)
        {
            values[i] = value;
        }
        return values;
    }

    // Boss health factor by stage: 1 + stage * stage / 100.
    static float[] Heso(int count)
    {
        float[] values = new float[count];
        for (int i = 0; i < count; i++)
        {
            // i * i is an int product divided by a float, so the fraction isn't truncated: i = 5
            // gives 1 + 25 / 100 = 1.25; with i under 215 the product stays far from int overflow.
            values[i] = 1f + i * i / 100f;
        }
        return values;
    }
}
