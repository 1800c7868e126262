// The bag and upgrade screens' jobs: the bag (tabs, sort, item dialog, equip, unequip, sell, stats, power,
// set effect), upgrading an item, setting gems into an item and taking them out, and merging two gems.
// Where how items arrive is not the job under test, the bags are filled directly.
using System.Linq;
using Xunit;

public class ScreenTests : MenuTest
{
    public ScreenTests(ServerFixture server) : base(server) { }

    /// <summary>An item as the game makes it (its gem slots all take Ruby-type gems but on weapons and gloves), put in the bag.</summary>
    static ItemController Give(int type, int level, int color)
    {
        // CountList is raised first, so each item gets a new ID. posList is the index the item
        // takes in the bag.
        ItemController item = DataController.GetInfoItemBytype(type, level, color);
        item.ItemID = ++GameManager.CountList;
        item.posList = DataController.ItemBags.Count;
        DataController.ItemBags.Add(item);
        return item;
    }

    static InfoJewel GiveGem(int type, int level)
    {
        // The ID comes from CountListJewels, the name from the gem data of that type, and the
        // place in the list from the current count.
        InfoJewel gem = InfoJewel.Create(++GameManager.CountListJewels, type, 0, 5, 5, DataController.GetInfoJewelBytype(type).nameJewel,
            DataController.JewelBags.Count, level);
        DataController.JewelBags.Add(gem);
        return gem;
    }

    static string Sprite(string name) { return On(name).GetComponent<tk2dSprite>().spriteName; }

    /// <summary>Opens the bag and wears the first item shown, n times.</summary>
    void Wear(int n)
    {
        Do("tap btnBag");
        // A worn item leaves the bag list, so BagItem0 is the next item each time round.
        for (int i = 0; i < n; i++) Do("tap BagItem0", "tap Equip");
    }

    [Fact]
    public void TheBagSortsFiltersWearsTakesOffAndSellsWithStatsAndPower()
    {
        ItemController head = Give(1, 0, 0);
        Give(2, 0, 2);
        Do("tap btnBag");
        // The armor, given second, is listed before the head.
        Assert.Equal(new[] { "Armor0", "Head0" }, new[] { Sprite("BagItem0"), Sprite("BagItem1") });
        Assert.Equal(("2118", "15", "406"), (TextOf("BagHp"), TextOf("BagArmor"), TextOf("BagPower")));
        Do("tap Tab2");
        Assert.Equal("Head0", Sprite("BagItem0"));
        Assert.False(Shown("BagItem1"));

        Do("tap BagItem0", "tap Equip", "wait 2");
        Assert.Equal(1, head.isUse);
        Assert.Equal(head.ItemID, GameManager.indexItem[1]);
        Assert.Equal("Head0", Sprite("Worn1"));
        Assert.False(Shown("BagItem0"));
        // Wearing the level-0 head adds 60 hp, 3 armor and 9 power: 2118→2178, 15→18, 406→415.
        Assert.Equal(("2178", "18", "415"), (TextOf("BagHp"), TextOf("BagArmor"), TextOf("BagPower")));

        Do("tap Worn1", "tap UnEquip");
        Assert.Equal(0, head.isUse);
        Assert.Equal(-1, GameManager.indexItem[1]);
        Assert.False(Shown("Worn1"));
        Assert.Equal("2118", TextOf("BagHp"));
        // Taken off while the power still counts up to the worn value, the power shown goes back.
        Do("wait 2", "tap BagItem0", "tap Equip", "tap Worn1", "tap UnEquip", "wait 3");
        Assert.Equal("406", TextOf("BagPower"));

        // Tab 0 shows everything again, and BagItem1 is the head after the armor.
        Do("tap Tab0", "tap BagItem1");
        Assert.Equal(("Head", "25"), (TextOf("InfoType"), TextOf("InfoPrice")));
        Do("tap SellItem");
        // The head sells for its price of 25: 2000 + 25 = 2025.
        Assert.Equal(2025, (int)GameManager.totalCoin);
        Assert.DoesNotContain(head, DataController.ItemBags);
        Assert.Equal("Armor0", Sprite("BagItem0"));
        Assert.False(Shown("BagItem1"));
        NoErrors();
    }

    [Fact]
    public void TakingAnItemOffNeedsRoomForItAmongFortyInTheBag()
    {
        ItemController head = Give(1, 0, 0);
        // 1 head + 39 armors = 40 items.
        for (int i = 0; i < 39; i++) Give(2, 0, 0);
        Wear(1);
        Do("tap Worn1", "tap UnEquip");
        // With the head worn, 39 items are unworn, so there is room to take it off.
        Assert.Equal(0, head.isUse);

        Do("tap BagItem0", "tap Equip", "tap BagClose");
        Give(2, 0, 0);
        // The extra armor makes 40 unworn items, so taking the head off would make 41 and is
        // refused.
        Do("tap btnBag", "tap Worn1", "tap UnEquip");
        Assert.Equal(1, head.isUse);
        Assert.Equal("Your bag is full", Notice());
        Assert.Equal(40, DataController.ItemBags.Count(it => it.isUse == 0));
        NoErrors();
    }

    [Fact]
    public void TheSetEffectAndItsBonusesComeWithFourPiecesOfOneSet()
    {
        // One level-0, colour-0 item of each type from 1 to 4.
        for (int type = 1; type <= 4; type++) Give(type, 0, 0);
        Wear(2);
        // Two pieces add 200 hp and no armor, a third adds 15 armor, and the fourth shows the set
        // effect and brings hp to +500.
        Assert.Equal(("+200", "+0"), (TextOf("BagHpPlus"), TextOf("BagArmorPlus")));
        Do("tap BagItem0", "tap Equip");
        Assert.Equal(("+200", "+15"), (TextOf("BagHpPlus"), TextOf("BagArmorPlus")));
        Assert.False(Shown("SetEffect0"));
        Do("tap BagItem0", "tap Equip");
        Assert.True(Shown("SetEffect0") && Shown("SetEffect1"));
        Assert.Equal(("+500", "+15"), (TextOf("BagHpPlus"), TextOf("BagArmorPlus")));
        Do("tap Worn4", "tap UnEquip");
        // Taking one piece off removes the set effect.
        Assert.False(Shown("SetEffect0"));
        NoErrors();
    }

    [Fact]
    public void AnItemAboveThePlayersLevelStaysInTheBagAndARareOneAsksBeforeItIsSold()
    {
        ItemController helmet = Give(1, 3, 0);
        ItemController armor = Give(2, 0, 3);
        Do("tap btnBag", "tap Tab2", "tap BagItem0");
        // The level-3 helmet needs level 10, and a new player is level 1, so Equip leaves it
        // unworn.
        Assert.Equal("10", TextOf("InfoLevel"));
        Do("tap Equip");
        Assert.Equal(0, helmet.isUse);
        Assert.Equal(-1, GameManager.indexItem[1]);

        Do("tap Tab3", "tap BagItem0", "tap SellItem");
        Assert.Equal("Do you want sell this item?", TextOf("SellQuestion"));
        Do("tap SellNo");
        Assert.Contains(armor, DataController.ItemBags);
        Do("tap BagItem0", "tap SellItem", "tap SellOK");
        Assert.DoesNotContain(armor, DataController.ItemBags);
        // The colour-3 armor sells only after SellOK, for 100: 2000 + 100 = 2100.
        Assert.Equal(2100, (int)GameManager.totalCoin);
        NoErrors();
    }

    [Fact]
    public void AnUpgradeRaisesAWornItemForCoins()
    {
        ItemController head = Give(1, 0, 0);
        Wear(1);
        Do("tap BagClose", "tap btnUpgrade", "tap UpItem0");
        Assert.Equal(("50", "60", "3"), (TextOf("UpgradePrice"), TextOf("UpHp"), TextOf("UpArmor")));
        Do("tap Upgrade");
        // 2000 − 50 = 1950. The next level costs 60 and gives 66 hp and 4 armor.
        Assert.Equal(1950, (int)GameManager.totalCoin);
        Assert.Equal(1, head.Information.levelUpgrade);
        Assert.Equal(("60", "66", "4"), (TextOf("UpgradePrice"), TextOf("UpHp"), TextOf("UpArmor")));
        Assert.Contains(On("UpItem0").transform.Cast<UnityEngine.Transform>(), c => c.name == "Plus" && c.GetComponent<tk2dTextMesh>().text == "+1");
        NoErrors();
    }

    [Fact]
    public void AnUpgradeStopsAtFiveLevelsAColourAndNeedsTheCoins()
    {
        ItemController head = Give(1, 0, 0);
        ItemController armor = Give(2, 0, 0);
        head.Information.levelUpgrade = 4;
        Wear(2);
        GameManager.totalCoin = 60;
        // The head at level 4 needs one more step: 60 coins leave 10, and it reaches 5, shown as
        // MAX.
        Do("tap BagClose", "tap btnUpgrade", "tap UpItem0", "tap Upgrade");
        Assert.Equal((5, 10), (head.Information.levelUpgrade, (int)GameManager.totalCoin));
        Assert.Equal("MAX", TextOf("UpgradePrice"));
        Do("tap Upgrade");
        Assert.Equal(5, head.Information.levelUpgrade);

        Do("tap UpItem1", "tap Upgrade");
        // The armor's upgrade costs more than the 10 coins left, so it stays at level 0.
        Assert.Equal((0, 10), (armor.Information.levelUpgrade, (int)GameManager.totalCoin));
        NoErrors();
    }

    [Fact]
    public void AGemGoesIntoASlotOfItsTypeWithCraftAndComesOutAgain()
    {
        ItemController head = Give(1, 0, 0);
        InfoJewel ruby = DataController.JewelBags.Single();
        // The bag now holds the starting Ruby and a type-1 gem. Gem0 shows the type-1 gem
        // (Emerald1) and Gem1 the Ruby.
        GiveGem(1, 1);
        Wear(1);
        Do("tap BagClose", "tap btnCraft", "tap UpItem0");
        Assert.Equal(("HpBo", "Emerald1", "Ruby1"), (Sprite("Slot0"), Sprite("Gem0"), Sprite("Gem1")));
        // Slot 0 (HpBo) doesn't take the Emerald, so crafting sets nothing and the gem stays in
        // the list.
        Do("drag Gem0 Slot0", "tap Craft");
        Assert.Equal(0, head.Information.jewel1);
        Assert.True(Shown("Gem0") && !Shown("SlotGem0"));

        // Staged on Slot0, moved on to Slot1 and back: staged on Slot0 alone, which takes a gem again.
        Do("drag Gem1 Slot0", "drag SlotGem0 Slot1", "drag SlotGem1 Slot0", "tap Craft");
        // The Ruby set in slot 0 gives Increase1 = 8, the "+8% Health" shown later, and marks the
        // gem as used.
        Assert.Equal((ruby.ItemID, 8), (head.Information.jewel1, head.Information.Increase1));
        Assert.Equal(0, head.Information.jewel2);
        Assert.Equal(1, ruby.isUse);
        Assert.Equal("Gems set successfully", Notice());
        Assert.False(Shown("Gem1"));

        Do("tap SlotGem0");
        Assert.Equal(("Ruby", "Lv 1", "+8% Health"), (TextOf("GemName"), TextOf("GemLevel"), TextOf("GemBonus")));
        Do("tap TakeOut");
        // Taking the gem out clears the slot, frees the Ruby and puts it back in the list as Gem1.
        Assert.Equal((0, 0), (head.Information.jewel1, ruby.isUse));
        Assert.Equal("Ruby1", Sprite("Gem1"));
        NoErrors();
    }

    [Fact]
    public void TwoEqualGemsMergeIntoOneOfTheNextLevelForGems()
    {
        GiveGem(0, 1);
        // The first gem dragged leaves the list, so the second drag of Gem0 takes the next one.
        Do("tap btnCraft", "tap UpTab2", "drag Gem0 MergeBox0", "drag Gem0 MergeBox1");
        Assert.Equal("50", TextOf("MergePrice"));
        Do("tap Join", "wait 1");
        InfoJewel merged = DataController.JewelBags.Single();
        Assert.Equal((0, 2), (merged.typeOfItem, merged.leveJewel));
        // The merge costs 50, and the player had 50 gems, leaving 0.
        Assert.Equal(0, (int)GameManager.totalGem);
        Assert.Equal("Ruby2", Sprite("Gem0"));
        Assert.False(Shown("MergeGem0") || Shown("MergeGem1"));
        NoErrors();
    }

    [Fact]
    public void GemsOfAnotherKindAtTheTopLevelOrBeyondTheGemsInHandDontMerge()
    {
        // With the starting Ruby, the bag holds six gems: Ruby1, Emerald1, two Ruby5 and two
        // Ruby4.
        GiveGem(1, 1);
        GiveGem(0, 5);
        GiveGem(0, 5);
        GiveGem(0, 4);
        GiveGem(0, 4);
        Do("tap btnCraft", "tap UpTab2", "drag Gem0 MergeBox0", "drag Gem4 MergeBox1", "tap Join");
        Assert.Equal("Gems must be the same type and level", Notice());
        Assert.False(Shown("MergeGem0"));
        Do("wait 2", "drag Gem1 MergeBox0", "drag Gem1 MergeBox1", "tap Join");
        Assert.Equal("This gem is at max level", Notice());
        Do("wait 2", "drag Gem3 MergeBox0", "drag Gem3 MergeBox1");
        // Two level-4 gems cost 400 to merge, more than the 50 held, so nothing is merged and the
        // gems and the count stay as they were.
        Assert.Equal("400", TextOf("MergePrice"));
        Do("tap Join");
        Assert.Equal("Not enough gems", Notice());
        Assert.Equal(6, DataController.JewelBags.Count);
        Assert.Equal(50, (int)GameManager.totalGem);
        NoErrors();
    }
}
