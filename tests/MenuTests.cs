// The Menu's jobs: sound, cloud login, load and save, the local save, the hub's start, daily rewards,
// gift codes, the free gift for a video, pets, missions, rate/leaderboard/restore, and a Sprite through ES2.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

/// <summary>What the Menu tests share: gift codes typed in as a user types them, and a restart on the same save.</summary>
public abstract class MenuTest : GameTest
{
    /// <summary>
    /// Each Menu test starts at the Menu with nobody signed in: the base constructor has already
    /// booted a new game on a new save folder.
    /// </summary>
    protected MenuTest(ServerFixture server) : base(server) { }

    /// <summary>A new player signed in as user ("" = nobody), on a new save folder.</summary>
    protected void Fresh(string user)
    {
        // The save folder is new, so nothing saved locally earlier is seen. Cloud saves kept on
        // the shared server under the same user are still there, and that is what the cross-device
        // tests rely on.
        NewRun.Restore();
        NewGame(user);
    }

    protected string Code(string code)
    {
        // The gift-code dialog is opened, filled in and closed again, and the printed output is
        // returned. Callers check the prize or call Notice(), because the notice stays on screen
        // after CloseCode.
        return Do("tap btnGiftCode", "type CodeInput " + code, "tap AcceptCode", "tap CloseCode");
    }

    /// <summary>A player past the tutorial, as the game makes one: the level code, then back through LoadingShop.</summary>
    protected void Level10()
    {
        // The level code sends the game through LoadingShop, and the one-second wait lets it come
        // back. The assert fails if the hub hasn't returned by then.
        Code("level10");
        Do("wait 1");
        Assert.Equal("Menu", Engine.SceneName);
    }

    /// <summary>The game started again on the same save folder (the statics back to a new run).</summary>
    protected void Restart()
    {
        // Unlike Fresh, GAME_SAVE_DIR and GAME_USER are left as they are. Only the statics are
        // reset, so Boot reads whatever local save an earlier "pause" wrote into the same folder.
        NewRun.Restore();
        GameHost.Boot();
    }

    /// <summary>
    /// Only the notice currently on screen is read, so each test calls this straight after the
    /// action that raises it, and waits before raising another.
    /// </summary>
    protected static string Notice() { return TextOf("Notifice(Clone)"); }
}

public class MenuTests : MenuTest
{
    public MenuTests(ServerFixture server) : base(server) { }

    /// <summary>
    /// While the sound is off, the btnMission tap adds nothing to the effect counter. After
    /// soundOff and CloseMission the counter is exactly one higher, so the two taps together play a
    /// single effect once the sound is back.
    /// </summary>
    [Fact]
    public void SoundOffSilencesTheButtonsAndTheMusicAndOnBringsThemBack()
    {
        AudioSource effects = AudioController.Instance.audioEffect;
        AudioSource music = AudioController.Instance.GetComponent<AudioSource>();
        Assert.False(music.mute);
        Do("tap soundON");
        Assert.Equal(0, GameManager.key_sound);
        Assert.True(Shown("soundOff") && !Shown("soundON"));
        Assert.True(music.mute);
        int played = effects.playCount;
        Do("tap btnMission");
        Assert.Equal(played, effects.playCount);
        Do("tap soundOff", "tap CloseMission");
        Assert.Equal(1, GameManager.key_sound);
        Assert.Equal(played + 1, effects.playCount);
        Assert.False(music.mute);
        NoErrors();
    }

    [Fact]
    public void CloudLoginWithoutASaveKeepsTheNewGameAndSignsIn()
    {
        // A user id made from a new Guid has no cloud save on the shared server. The login
        // therefore has nothing to load, and the device's level 1 survives the trip through
        // LoadingShop.
        string user = "u" + Guid.NewGuid().ToString("N");
        Fresh(user);
        Assert.Contains("[Login Successful]", Do("tap LoginFacebook"));
        Assert.Equal(1, GameManager.isLogin);
        Assert.Equal(user, GameManager.userID);
        Assert.Equal("LoadingShop", Engine.SceneName);
        Do("wait 1");
        Assert.Equal("Menu", Engine.SceneName);
        Assert.Equal(1, (int)GameManager.lvPlayer);
        NoErrors();
    }

    [Fact]
    public void CloudLoginIsRefusedWithNobodySignedIn()
    {
        // With GAME_USER empty, both login buttons refuse, isLogin stays 0, the scene stays Menu
        // and the button is still there to try again.
        Assert.Contains("[Login Fail] Please login to sync other devices", Do("tap LoginFacebook"));
        Assert.Equal(0, GameManager.isLogin);
        Assert.Contains("[Login Fail]", Do("tap LoginGoogle"));
        Assert.Equal("Menu", Engine.SceneName);
        Assert.True(Shown("LoginFacebook"));
    }

    [Fact]
    public void CloudSaveBringsTheGameToAnotherDevice()
    {
        string user = "u" + Guid.NewGuid().ToString("N");
        Fresh(user);
        Do("tap LoginGoogle", "wait 1");
        Level10();
        // The gem100 code takes the gems from 50 to 150 before the cloud save, and those 150 are
        // expected on the second device.
        Code("gem100");
        Do("tap CloudSave", "wait 1");

        // Same user, new save folder, so the second device is at level 1 until the login. The
        // two-second wait gives the cloud load time to finish.
        Fresh(user);
        Assert.Equal(1, (int)GameManager.lvPlayer);
        Do("tap LoginFacebook", "wait 2");
        Assert.Equal("Menu", Engine.SceneName);
        Assert.Equal(10, (int)GameManager.lvPlayer);
        Assert.Equal(150, (int)GameManager.totalGem);
        Assert.Equal(10, GameManager.Tutorial);
        // The gift-code entry at index 1 comes back as the cloud save held it. A fresh device
        // doesn't keep its own value.
        Assert.Equal(0, GameManager.BonusGiftcode[1]);
    }

    [Fact]
    public void ACloudSaveNoNewerThanTheDeviceLeavesTheDeviceAsItIs()
    {
        string user = "u" + Guid.NewGuid().ToString("N");
        Fresh(user);
        Do("tap LoginFacebook", "wait 1");
        Level10();
        Do("tap CloudSave", "wait 1");
        Code("gem100");
        // The cloud holds level 10 with 50 gems and the device is at level 10 with 150. At the
        // same level the device keeps its 150 gems and its gift-code entry.
        Do("tap LoginFacebook", "wait 2");
        Assert.Equal(150, (int)GameManager.totalGem);
        Assert.Equal(0, GameManager.BonusGiftcode[1]);
        // An older cloud save (level 10) doesn't take the device (level 20) back.
        Code("level20");
        Do("wait 1", "tap LoginFacebook", "wait 2");
        Assert.Equal(20, (int)GameManager.lvPlayer);
        Assert.Equal(150, (int)GameManager.totalGem);
    }

    [Fact]
    public void ACloudLoadThatCannotBeHadLeavesTheDeviceAsItIs()
    {
        string user = "u" + Guid.NewGuid().ToString("N");
        Fresh(user);
        Code("set1");
        // No connection: the login says so, and can be tried again.
        WebProxy proxy = (WebProxy)HttpClient.DefaultProxy;
        Uri server = proxy.Address;
        // The game's requests go through the fixture's WebProxy object, and nothing listens on
        // port 1, so the login can't connect. The finally block puts the server address back,
        // because that proxy is shared by every later test in the collection.
        proxy.Address = new Uri("http://127.0.0.1:1");
        try { Assert.Contains("[Login Fail] Please check your connection", Do("tap LoginFacebook", "wait 1")); }
        finally { proxy.Address = server; }
        Assert.Equal(0, GameManager.isLogin);
        // After the failed attempt, the loading overlay is gone and the login button is back for
        // another try.
        Assert.True(Shown("LoginFacebook") && !Shown("LoadingLogin"));
        NoErrors();

        // A cloud save with a higher level but no bag: the level comes, the device's bag stays.
        foreach (string tag in new[] { "lvPlayer", "expPlayer" })
        {
            // Only two tags are written under the user's file: lvPlayer 10 and expPlayer 0. The
            // loop drives the upload coroutine to its end, waiting on each request it yields, so
            // the cloud save exists before the next tap.
            IEnumerator upload = new ES2Web("http://saves.example/ES2.php?webfilename=" + user
                + "&webusername=YOUR_WEB_USERNAME&webpassword=YOUR_WEB_PASSWORD&tag=" + tag).Upload(tag == "lvPlayer" ? 10 : 0);
            while (upload.MoveNext()) (upload.Current as WWW)?.WaitUntilDone();
        }
        Do("tap LoginFacebook", "wait 2");
        Assert.Equal(10, (int)GameManager.lvPlayer);
        // The five items from set1 are still in the bag, because the cloud save held no bag to
        // replace them.
        Assert.Equal(5, DataController.ItemBags.Count);
    }

    [Fact]
    public void PauseSavesLocallyAndTheNextStartLoadsIt()
    {
        Code("gem100");
        Do("pause");
        Restart();
        // The gems from gem100 (50 + 100 = 150) come back from the local save, both in the static
        // and on the label.
        Assert.Equal(150, (int)GameManager.totalGem);
        Assert.Equal("150", TextOf("GemText"));
        Code("gem100");
        // The used state of gem100 is saved too, so the code is refused after the restart.
        // Reloading also doesn't add a second starting Ruby.
        Assert.Equal("This code has already been used", Notice());
        Assert.Single(DataController.JewelBags);
    }

    [Fact]
    public void ANewGameStartsAtTheTutorialWithTheFirstGemAndLevelOneStats()
    {
        Assert.Equal("Ruby", DataController.JewelBags.Single().nameJewel);
        Assert.Equal("2000", TextOf("CoinText"));
        Assert.Equal("50", TextOf("GemText"));
        Assert.Equal(60, (int)GameManager.DamagePlayer);
        Assert.Equal(2118f, (float)GameManager.HpPlayer);
        Assert.Equal(15, (int)GameManager.ArmorPlayer);
        // The AddGem button is shown, but tapping it is switched off until the tutorial is done.
        Assert.Contains("[tap: off]", Do("show AddGem"));
        Assert.False(Shown("MissionDot") || Shown("DailyRewards(Clone)"));
        Do("wait 2");
        // After the two-second wait, the tutorial pointer sits exactly on the play button.
        Assert.Equal(On("btnPlay").transform.position, On("Tutorial(Clone)").transform.position);
        NoErrors();
    }

    [Fact]
    public void PastTheTutorialTheHubTakesTheServerDayOpensDailyRewardsAndShowsTheMissionDot()
    {
        Level10();
        // The day number is the count of whole UTC days since the Unix epoch (86,400 seconds
        // each), e.g. 1.5 days gives 1. The assert holds when the server's day matches the local
        // clock's.
        int today = (int)(DateTime.UtcNow - DateTime.UnixEpoch).TotalDays;
        Assert.Equal(today, GameManager._saveDay);
        Assert.True(Shown("DailyRewards(Clone)"));
        Assert.True(Shown("MissionDot"));
        Assert.Contains("[tap]", Do("show AddGem"));
        Do("pause");
        Restart();
        // Reloading a save that is past the tutorial doesn't hand out the first gem again.
        Assert.Single(DataController.JewelBags);
        NoErrors();
    }

    [Fact]
    public void ADailyRewardIsClaimedOnceAndTheNextServerDayOpensTheNext()
    {
        Level10();
        Assert.False(Shown("GetDay1") || Shown("ReceivedDay1"));
        Do("tap GetDay0");
        // Claiming day 0 brings the coins to 12000.
        Assert.Equal(12000, (int)GameManager.totalCoin);
        Assert.True(Shown("ReceivedDay0") && !Shown("GetDay0"));
        // The day-0 get button is gone, so a second tap finds no button and claims nothing.
        Assert.Contains("no button", Do("tap GetDay0"));
        GameManager._saveDay--;     // the save was written yesterday
        Do("pause");
        Restart();
        // The save is now one day behind the server day, so day 1 opens and day 2 stays closed.
        // The coins are unchanged because day 1 hasn't been claimed.
        Assert.True(Shown("ReceivedDay0"));
        Assert.True(Shown("GetDay1"));
        Assert.False(Shown("GetDay2"));
        Assert.Equal(12000, (int)GameManager.totalCoin);
    }

    [Fact]
    public void AGiftCodeGivesItsPrizeOnce()
    {
        // The code is typed in upper case. Later the lower-case form is refused as already used,
        // so both spellings count as one code.
        Do("tap btnGiftCode", "type CodeInput GEM100", "tap AcceptCode");
        Assert.Equal(150, (int)GameManager.totalGem);
        Assert.Equal("You received: 100 Gems", TextOf("GiftCodeBonusText"));
        Assert.Equal("", TextOf("CodeText"));
        Do("type CodeInput gem100", "tap AcceptCode");
        Assert.Equal("This code has already been used", Notice());
        Assert.Equal(150, (int)GameManager.totalGem);
        NoErrors();
    }

    [Fact]
    public void AnEmptyOrUnknownGiftCodeGivesNothing()
    {
        Do("tap btnGiftCode", "tap AcceptCode");
        Assert.Equal("Please enter a code", Notice());
        // The two-second wait lets the first notice go before the second is raised, so Notice()
        // reads the new text.
        Do("wait 2", "type CodeInput gem99", "tap AcceptCode");
        Assert.Equal("Invalid code", Notice());
        Assert.Equal(50, (int)GameManager.totalGem);
    }

    [Fact]
    public void AGiftCodeThatWouldOverfillTheBagIsKeptForLater()
    {
        // Each set code adds five items of colour 4: 7 × 5 = 35.
        for (int k = 1; k <= 7; k++) Code("set" + k);
        Assert.Equal(35, DataController.ItemBags.Count);
        Assert.All(DataController.ItemBags, it => Assert.Equal(4, it.Information.color));
        Code("set8");
        Assert.Equal("Your bag is full", Notice());
        Assert.Equal(35, DataController.ItemBags.Count);
        // The refused code's entry at index 28 is left at -1.
        Assert.Equal(-1, GameManager.BonusGiftcode[28]);
        // The gem bag: 23 loose gems and the code's 8 would pass 30.
        for (int i = 0; i < 22; i++) DataController.JewelBags.Add(InfoJewel.Create(100 + i, 0, 0, 5, 5, "Ruby", i + 1, 1));
        Code("gemstones");
        Assert.Equal("Your bag is full", Notice());
        Assert.Equal(23, DataController.JewelBags.Count);
    }

    [Fact]
    public void TheVideoGiftGivesOnePrizeAndNoThanksNone()
    {
        int coins = GameManager.totalCoin, gems = GameManager.totalGem, jewels = DataController.JewelBags.Count;
        Do("tap btnGift", "tap GiftNoThanks");
        Assert.False(Shown("btnGift") || Shown("SystemGift(Clone)"));
        // With "no thanks", the coins, gems and gem count are all exactly as before.
        Assert.Equal((coins, gems, jewels), ((int)GameManager.totalCoin, (int)GameManager.totalGem, DataController.JewelBags.Count));

        Fresh("");
        Assert.Contains("[Video ad rewardedVideo] played to its end", Do("tap btnGift", "tap GiftOK"));
        // Each prize adds to the sum: 1 if the coins rose by exactly 5000, 1 if the gems rose by
        // exactly 20, plus the number of gems added to the bag. A sum of 1 means exactly one
        // prize, e.g. one new gem gives 0 + 0 + 1.
        int won = (GameManager.totalCoin - coins == 5000 ? 1 : 0) + (GameManager.totalGem - gems == 20 ? 1 : 0)
            + (DataController.JewelBags.Count - jewels);
        Assert.Equal(1, won);
        NoErrors();
    }

    [Fact]
    public void APetIsBoughtWithGemsAndUpgradedWithCoins()
    {
        Code("gem4000");
        Do("tap btnPet", "tap BuyPet0");
        // 50 + 4000 = 4050 gems, and the pet costs 1500, leaving 2550.
        Assert.Equal(2550, (int)GameManager.totalGem);
        Assert.Equal(1, GameManager.levelPets[0]);
        Assert.Equal("Level 1", TextOf("textmeshLevel0"));
        Do("tap UpgradePet0");
        // With only the starting 2000 coins, the upgrade doesn't happen.
        Assert.Equal(1, GameManager.levelPets[0]);
        Do("tap ClosePet");
        Assert.True(Shown("Pet0") && !Shown("Pet1"));
        Code("gold50000");
        Do("tap btnPet", "tap UpgradePet0");
        Assert.Equal(2, GameManager.levelPets[0]);
        // 2000 + 50000 = 52000 coins, and the upgrade to level 2 takes 10000, leaving 42000.
        Assert.Equal(42000, (int)GameManager.totalCoin);
        NoErrors();
    }

    [Fact]
    public void APetBeyondTheGemsOrAnUnpaidPetIsNotGiven()
    {
        // With 50 gems, pet 1 can't be bought. Pet 2 goes through the store, where the payment
        // isn't made.
        string said = Do("tap btnPet", "tap BuyPet1", "tap BuyPet2");
        Assert.Contains("[Store] com.game.pet: the payment was not made", said);
        Assert.Equal(new[] { 0, 0, 0 }, GameManager.levelPets);
        Assert.Equal(50, (int)GameManager.totalGem);
    }

    [Fact]
    public void MissionsSwitchTabsAndShowADotWhenAQuestIsDone()
    {
        Do("tap btnMission");
        Assert.True(Shown("MainQuests") && !Shown("DailyQuests"));
        // Before the tutorial is done, no main quest is done, so no dot. After Level10, the main
        // tab has a dot and the daily tab doesn't.
        Assert.False(Shown("MainQuestDot"));
        Do("tap btnDailyQuest");
        Assert.True(Shown("DailyQuests") && !Shown("MainQuests"));
        Do("tap CloseMission");
        Level10();
        Do("tap btnMission");
        Assert.True(Shown("MainQuestDot"));
        Assert.False(Shown("DailyQuestDot"));
        NoErrors();
    }

    [Fact]
    public void RateLeaderboardAndRestoreShowWhatTheServicesSay()
    {
        Assert.Contains("[Rate this game]", Do("tap btnRate"));
        // Opening the rating sets GameManager.rate to 1.
        Assert.Equal(1, GameManager.rate);
        Assert.Contains("[Leaderboard] Sign in", Do("tap btnRank"));
        Assert.Contains("[Store] Restore purchases", Do("tap btnRestore"));
        NoErrors();
    }

    [Fact]
    public void ASpriteGoesThroughTheLocalSaveAndBack()
    {
        var texture = new Texture2D(8, 4);
        texture.LoadImage(new byte[] { 1, 2, 3 });
        var sprite = Sprite.Create(texture, new Rect(0, 0, 8, 4), new Vector2(0.25f, 0.5f), 100);
        sprite.name = "Icon";
        // The tag after "?" picks the entry within sprites.txt. Saving and loading through the
        // same path must give back the name, texture bytes, rect, pixels per unit and pivot.
        ES2.Save(sprite, "sprites.txt?tag=icon");
        var back = ES2.Load<Sprite>("sprites.txt?tag=icon");
        Assert.Equal("Icon", back.name);
        Assert.Equal(new byte[] { 1, 2, 3 }, back.texture.EncodeToPNG());
        Assert.Equal(sprite.rect, back.rect);
        // The float values are compared to three decimal places.
        Assert.Equal(100f, back.pixelsPerUnit, 3);
        Assert.Equal(0.25f, back.pivot.x, 3);
    }
}
