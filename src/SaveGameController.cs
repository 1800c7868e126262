/// <summary>
/// The local save: every value DemonSave uploads, under the same tags, with the tutorial step,
/// sound and VIP, in one ES2 file.
/// </summary>
public class SaveGameController
{
    /// <summary>
    /// Every value is stored under a tag inside this one file, so ES2.Exists on the file name
    /// decides whether a save is present at all.
    /// </summary>
    const string SaveFile = "SaveGame.txt";
    /// <summary>
    /// Produces keys such as "SaveGame.txt?tag=wear", which is ES2's syntax for a named entry
    /// within a file.
    /// </summary>
    const string Tag = SaveFile + "?tag=";

    /// <summary>
    /// Overwrites each tag with the current value. Every tag written here is read back in
    /// LoadAllGame under the identical string, so renaming a tag in only one of the two methods
    /// loses that value on the next load.
    /// </summary>
    public static void SaveAllGame()
    {
        ES2.Save(GameManager.indexItem, Tag + "indexItem");
        ES2.Save(GameManager.wear, Tag + "wear");
        ES2.Save(DataController.ItemBags, Tag + "ItemBags");
        ES2.Save(DataController.JewelBags, Tag + "JewelBags");
        ES2.Save(GameManager.InstanceItem, Tag + "InstanceItem");
        ES2.Save(GameManager.JewelStart, Tag + "JewelStart");
        ES2.Save(GameManager.idWeapon, Tag + "idWeapon");
        ES2.Save(GameManager.typeWeapon, Tag + "typeWeapon");
        // expPlayer, lvPlayer, key_stage, totalCoin, totalGem and key_VIP are cast to int before
        // saving, matching the Load<int> calls that read them back.
        ES2.Save((int)GameManager.expPlayer, Tag + "expPlayer");
        ES2.Save((int)GameManager.lvPlayer, Tag + "lvPlayer");
        ES2.Save(GameManager.CountList, Tag + "CountList");
        ES2.Save(GameManager.CountListJewels, Tag + "CountListJewels");
        ES2.Save(GameManager.colorWeapon, Tag + "colorWeapon");
        ES2.Save((int)GameManager.key_stage, Tag + "key_stage");
        ES2.Save(GameManager.checkItemRefresh, Tag + "checkItemRefresh");
        ES2.Save((int)GameManager.totalCoin, Tag + "totalCoin");
        ES2.Save((int)GameManager.totalGem, Tag + "totalGem");
        ES2.Save(GameManager.CoinMission, Tag + "CoinMission");
        ES2.Save(GameManager.TimeRefreshItem, Tag + "TimeRefreshItem");
        ES2.Save(GameManager._saveDay, Tag + "_saveDay");
        ES2.Save(GameManager.DayRefreshItem, Tag + "DayRefreshItem");
        ES2.Save(GameManager.TimeDailyStart, Tag + "TimeDailyStart");
        ES2.Save(GameManager.IndexType, Tag + "IndexType");
        ES2.Save(GameManager.idBonusMap, Tag + "idBonusMap");
        ES2.Save(GameManager.MaxClip, Tag + "MaxClip");
        ES2.Save(GameManager.receive, Tag + "receive");
        ES2.Save(GameManager.MaxClipDaily, Tag + "MaxClipDaily");
        ES2.Save(GameManager.receiveDaily, Tag + "receiveDaily");
        // The tag is "BonusDailyReward" while the field is BonusDailyRewards; the load line uses
        // the same tag string, and the two must stay identical.
        ES2.Save(GameManager.BonusDailyRewards, Tag + "BonusDailyReward");
        ES2.Save(GameManager.BonusGiftcode, Tag + "BonusGiftcode");
        ES2.Save(GameManager.levelPets, Tag + "levelPets");
        ES2.Save(DataController.ItemRefresh, Tag + "ItemRefresh");
        ES2.Save(GameManager.Tutorial, Tag + "Tutorial");
        ES2.Save(GameManager.key_sound, Tag + "key_sound");
        ES2.Save((int)GameManager.key_VIP, Tag + "key_VIP");
    }

    /// <summary>
    /// Reads the save back; without one the new-game values stay.
    /// </summary>
    public static void LoadAllGame()
    {
        // Without the file, the method returns at once and leaves every GameManager and
        // DataController value as it already is.
        if (!ES2.Exists(SaveFile))
        {
            return;
        }
        // Arrays and lists are replaced with the loaded ones, not filled in place, so anything
        // holding a reference to the old array or list keeps the old data.
        GameManager.indexItem = ES2.LoadArray<int>(Tag + "indexItem");
        GameManager.wear = ES2.LoadArray<int>(Tag + "wear");
        // The bag lists come back as ItemController and InfoJewel objects read from the file,
        // replacing whatever the lists held before the load.
        DataController.ItemBags = ES2.LoadList<ItemController>(Tag + "ItemBags");
        DataController.JewelBags = ES2.LoadList<InfoJewel>(Tag + "JewelBags");
        GameManager.InstanceItem = ES2.Load<int>(Tag + "InstanceItem");
        GameManager.JewelStart = ES2.Load<int>(Tag + "JewelStart");
        GameManager.idWeapon = ES2.Load<int>(Tag + "idWeapon");
        GameManager.typeWeapon = ES2.Load<int>(Tag + "typeWeapon");
        GameManager.expPlayer = ES2.Load<int>(Tag + "expPlayer");
        GameManager.lvPlayer = ES2.Load<int>(Tag + "lvPlayer");
        GameManager.CountList = ES2.Load<int>(Tag + "CountList");
        GameManager.CountListJewels = ES2.Load<int>(Tag + "CountListJewels");
        GameManager.colorWeapon = ES2.Load<int>(Tag + "colorWeapon");
        GameManager.key_stage = ES2.Load<int>(Tag + "key_stage");
        GameManager.checkItemRefresh = ES2.Load<int>(Tag + "checkItemRefresh");
        GameManager.totalCoin = ES2.Load<int>(Tag + "totalCoin");
        GameManager.totalGem = ES2.Load<int>(Tag + "totalGem");
        GameManager.CoinMission = ES2.Load<int>(Tag + "CoinMission");
        GameManager.TimeRefreshItem = ES2.Load<int>(Tag + "TimeRefreshItem");
        GameManager._saveDay = ES2.Load<int>(Tag + "_saveDay");
        GameManager.DayRefreshItem = ES2.Load<int>(Tag + "DayRefreshItem");
        GameManager.TimeDailyStart = ES2.Load<int>(Tag + "TimeDailyStart");
        GameManager.IndexType = ES2.LoadArray<int>(Tag + "IndexType");
        GameManager.idBonusMap = ES2.LoadArray<int>(Tag + "idBonusMap");
        GameManager.MaxClip = ES2.LoadArray<int>(Tag + "MaxClip");
        GameManager.receive = ES2.LoadArray<int>(Tag + "receive");
        GameManager.MaxClipDaily = ES2.LoadArray<int>(Tag + "MaxClipDaily");
        GameManager.receiveDaily = ES2.LoadArray<int>(Tag + "receiveDaily");
        GameManager.BonusDailyRewards = ES2.LoadArray<int>(Tag + "BonusDailyReward");
        GameManager.BonusGiftcode = ES2.LoadArray<int>(Tag + "BonusGiftcode");
        GameManager.levelPets = ES2.LoadArray<int>(Tag + "levelPets");
        DataController.ItemRefresh = ES2.LoadList<ItemController>(Tag + "ItemRefresh");
        GameManager.Tutorial = ES2.Load<int>(Tag + "Tutorial");
        GameManager.key_sound = ES2.Load<int>(Tag + "key_sound");
        // Read as an int to match the cast in SaveAllGame.
        GameManager.key_VIP = ES2.Load<int>(Tag + "key_VIP");
    }
}
