// The shop's jobs: tabs, gem packs, the exchange, chests, the item shop, sets, VIP and the item and gem
// icons; a paid purchase through a paying store module that lives here among the tests alone.
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests : MenuTest
{
    public ShopTests(ServerFixture server) : base(server) { }

    /// <summary>A store whose every payment is made (tests only).</summary>
    class PayingModule : IPurchasingModule
    {
        public IStore CreateStore() { return new PayingStore(); }
        class PayingStore : IStore { public bool Purchase(ProductDefinition product) { return true; } }
    }

    /// <summary>
    /// Fills the bag to exactly `items` entries. Whole set codes come first, bounded by k*5 &lt;=
    /// items and at most seven sets, and single-item codes top up the rest. For 40, sets 1 to 7
    /// run, then singles are added until the count reaches 40. The `singles` array holds five
    /// codes, which bounds how far the bag can be topped up after the sets.
    /// </summary>
    void FillBag(int items)
    {
        string[] singles = { "sword2", "wing0", "sword9", "sword8", "wing3" };
        for (int k = 1; k * 5 <= items && k <= 7; k++) Code("set" + k);
        for (int i = 0; DataController.ItemBags.Count < items; i++) Code(singles[i]);
        Assert.Equal(items, DataController.ItemBags.Count);
    }

    [Fact]
    public void TheShopShowsOneTabAtATime()
    {
        Do("tap btnShop");
        // The shop opens on VIP. The active tab's "On" sprite is shown and its plain sprite is
        // hidden.
        Assert.True(Shown("ShopVIP") && Shown("TabVIPOn") && !Shown("TabVIP"));
        Do("tap TabChests");
        Assert.True(Shown("ShopChests") && Shown("TabVIP"));
        Assert.False(Shown("ShopVIP") || Shown("ShopGems") || Shown("ShopSets") || Shown("ShopItems"));
        Do("tap CloseShop");
        Assert.False(Shown("SystemShop"));
        // Reopening the shop returns to VIP rather than the last tab used.
        Do("tap btnShop");
        Assert.True(Shown("ShopVIP") && !Shown("ShopChests"));
        Do("tap CloseShop");
        Level10();
        // AddGem opens the shop directly on the gems tab instead of VIP.
        Do("tap CloseDaily", "tap AddGem");
        Assert.True(Shown("ShopGems") && !Shown("ShopVIP"));
        NoErrors();
    }

    [Fact]
    public void AnUnpaidGemPackSetOrVIPGivesNothing()
    {
        int items = DataController.ItemBags.Count;
        // No paying module is set up here, so each purchase only logs that the payment was not
        // made.
        string said = Do("tap btnShop", "tap BuyVIP", "tap TabGems", "tap BuyGem0", "tap TabSets", "tap BuySet0");
        Assert.Contains("[Store] com.game.vip: the payment was not made", said);
        Assert.Contains("[Store] com.game.gem70: the payment was not made", said);
        Assert.Contains("[Store] com.game.set1: the payment was not made", said);
        // 50 is the starting gem balance, and it must be left untouched.
        Assert.Equal(50, (int)GameManager.totalGem);
        Assert.Equal(0, (int)GameManager.key_VIP);
        Assert.Equal(items, DataController.ItemBags.Count);
        NoErrors();
    }

    [Fact]
    public void APaidGemPackAndSetAreGiven()
    {
        // Only the 400-gem pack and set 4 are registered, so BuyGem1 and BuySet3 are the buttons
        // that reach the paying store.
        var builder = ConfigurationBuilder.Instance(new PayingModule());
        builder.AddProduct(InappController._400gem, ProductType.Consumable).AddProduct(InappController._set4, ProductType.Consumable);
        UnityPurchasing.Initialize(On("Inapp").GetComponent<InappController>(), builder);
        Do("tap btnShop", "tap TabGems", "tap BuyGem1", "tap TabSets", "tap BuySet3");
        // 50 starting gems plus the 400-gem pack gives 450.
        Assert.Equal(450, (int)GameManager.totalGem);
        // The bag must hold the five Set3 pieces in icon order, matching on type, level and
        // colour.
        var shown = new[] { "Set3Weapon", "Set3Head", "Set3Armor", "Set3Glove", "Set3Leg" }.Select(n => On(n).GetComponent<ItemShop>())
            .Select(i => (i.typeOfItem, i.levelID, i.colorItem));
        Assert.Equal(shown, DataController.ItemBags.Select(i => (i.typeOfItem, i.levelID, i.Information.color)));
        NoErrors();
    }

    [Fact]
    public void SetIconsShowTheirPiecesInPurple()
    {
        Do("tap btnShop", "tap TabSets");
        var weapon = On("Set3Weapon").GetComponent<ItemShop>();
        var head = On("Set3Head").GetComponent<ItemShop>();
        Assert.Equal("Weapon3", weapon.spriteItem.spriteName);
        Assert.Equal("Head10", head.spriteItem.spriteName);
        // The border, background and light all use colour index 4, which the test name calls
        // purple.
        Assert.Equal("BorderBox4", head.spriteBorderBox.spriteName);
        Assert.Equal("BgBox4", head.spriteBgBox.spriteName);
        Assert.Equal(GameManager.colorLight[4], head.spriteLight.color);
    }

    [Fact]
    public void GemsAreExchangedForCoinsOnlyWhenTheyCoverTheTier()
    {
        Do("tap btnShop", "tap TabGems");
        // Simulates the click for one engine frame. With 50 gems the tier isn't covered, so the
        // gem text turns red and both balances stay at 2000 coins and 50 gems.
        Engine.Step(GameHost.Frame, () => On("Exchange0").GetComponent<tk2dUIItem>().SimulateClick());
        Assert.Equal(new Color(1, 0, 0, 1), On("GemText").GetComponent<tk2dTextMesh>().color);
        Assert.Equal((2000, 50), ((int)GameManager.totalCoin, (int)GameManager.totalGem));
        Do("tap CloseShop");
        Code("gem100");
        Do("tap btnShop", "tap TabGems", "tap Exchange0");
        // 150 gems minus 100 leaves 50, and 2000 coins plus 75000 gives 77000.
        Assert.Equal((77000, 50), ((int)GameManager.totalCoin, (int)GameManager.totalGem));
        Assert.Equal("77000", TextOf("CoinText"));
        NoErrors();
    }

    [Fact]
    public void AChestTakesItsPriceAndPutsItsPrizeInTheBagAndOnScreen()
    {
        Do("tap btnShop", "tap TabChests", "tap OpenOne0");
        // One chest costs 20 gems, taking 50 down to 30.
        Assert.Equal(30, (int)GameManager.totalGem);
        // The two bags hold two entries between them. An item prize leaves one jewel in the jewel
        // bag; otherwise the jewel bag holds two and the prize sits at index 1.
        Assert.Equal(2, DataController.ItemBags.Count + DataController.JewelBags.Count);
        if (DataController.ItemBags.Count == 1)
        {
            var item = DataController.ItemBags[0];
            var icon = On("ItemBonus(Clone)").GetComponent<ItemBonus>();
            Assert.Equal(item.Information.name, icon.textMeshName.text);
            Assert.Equal(GameManager.nameBorderBox[item.Information.color], icon.spriteBorderBox.spriteName);
            // The sprite is a slot prefix followed by the level; levelID 3 gives "Weapon3" through
            // "Leg3".
            Assert.Contains(icon.spriteItem.spriteName, new[] { "Weapon", "Head", "Armor", "Glove", "Leg" }.Select(n => n + item.levelID));
        }
        else
        {
            var gem = DataController.JewelBags[1];
            var icon = On("JewelBonus(Clone)").GetComponent<JewelBonus>();
            Assert.Equal(gem.nameJewel, icon.texhMeshName.text);
            Assert.Equal(GameManager.nameJewel[gem.typeOfItem][0], icon.spriteItem.spriteName);
        }
        Do("tap CloseChest");
        Assert.False(Shown("ChestBonus(Clone)"));
        NoErrors();
    }

    [Fact]
    public void ChestsNeedTheirPriceAndRoomForTenPrizes()
    {
        // 50 gems don't cover ten chests, so nothing is charged and no prize panel opens.
        Do("tap btnShop", "tap TabChests", "tap OpenTen0");
        Assert.Equal(50, (int)GameManager.totalGem);
        Assert.False(Shown("ChestBonus(Clone)"));
        Do("tap CloseShop");
        // With 35 items, ten more prizes don't fit. The refusal keeps all 4050 gems.
        FillBag(35);
        Code("gem4000");
        Do("tap btnShop", "tap TabChests", "tap OpenTen0");
        Assert.Equal("Your bag is full", Notice());
        Assert.Equal(4050, (int)GameManager.totalGem);
        Do("tap OpenOne5");
        // A single chest still opens, costing 250 gems.
        Assert.Equal(3800, (int)GameManager.totalGem);
    }

    [Fact]
    public void TheItemShopSellsItsStockOnceAtThePriceShown()
    {
        // Both currencies are topped up, and the spend is checked on their sum, so the test passes
        // whichever currency the item is priced in.
        Code("gold800000");
        Code("gem4000");
        Do("tap btnShop", "tap TabItems");
        Assert.Equal(5, DataController.ItemRefresh.Count);
        var stock = DataController.ItemRefresh[2];
        Assert.Equal(stock.Information.priceBuy.ToString(), TextOf("Price2"));
        int money = GameManager.totalCoin + GameManager.totalGem;
        Do("tap BuyItem2");
        // `Single` holds because the bag starts empty.
        var bought = DataController.ItemBags.Single();
        Assert.Equal((stock.typeOfItem, stock.levelID, stock.Information.color), (bought.typeOfItem, bought.levelID, bought.Information.color));
        Assert.Equal(money - stock.Information.priceBuy, GameManager.totalCoin + GameManager.totalGem);
        Assert.True(Shown("SoldOut2"));
        // A second tap on a sold-out slot adds nothing.
        Do("tap BuyItem2");
        Assert.Single(DataController.ItemBags);
        Do("pause");
        // The sold-out state survives a restart, and the button stays untappable.
        Restart();
        Do("tap btnShop", "tap TabItems");
        Assert.True(Shown("SoldOut2"));
        Assert.Contains("[tap: off]", Do("show BuyItem2"));
        NoErrors();
    }

    [Fact]
    public void TheItemShopRefreshesFreeThenForTwentyGems()
    {
        // The first refresh is free and starts a countdown of about four hours.
        Do("tap btnShop", "tap TabItems", "tap RefreshItems");
        Assert.Equal(50, (int)GameManager.totalGem);
        Assert.StartsWith("Free Refresh in 3:59:", TextOf("RefreshTime"));
        Assert.True(Shown("RefreshCost") && !Shown("RefreshFree"));
        // Each paid refresh costs 20 gems, taking 50 down to 10.
        Do("tap RefreshItems", "tap RefreshItems");
        Assert.Equal(10, (int)GameManager.totalGem);
        // 10 gems don't cover a refresh, and the stock stays at five items.
        Do("tap RefreshItems");
        Assert.Equal(10, (int)GameManager.totalGem);
        Assert.Equal(5, DataController.ItemRefresh.Count);
    }

    [Fact]
    public void AFullBagRefusesShopItemsSetsAndVIP()
    {
        FillBag(40);
        Code("gold800000");
        int coins = GameManager.totalCoin;
        // With 40 items the bag is full, so VIP and the set are refused before any store call is
        // logged.
        string said = Do("tap btnShop", "tap BuyVIP", "tap TabSets", "tap BuySet0");
        Assert.DoesNotContain("[Store]", said);
        Assert.Equal("Your bag is full", Notice());
        Do("tap TabItems", "tap BuyItem0");
        Assert.Equal(40, DataController.ItemBags.Count);
        Assert.Equal(coins, (int)GameManager.totalCoin);
        // A refused item purchase takes no coins and doesn't mark its slot sold out.
        Assert.False(Shown("SoldOut0"));
    }
}
