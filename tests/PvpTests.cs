// The PvP jobs against the server stand-in: the way in (sign-in and level checks, rank, name entry,
// registration, the arena button) and the PvP screen (rivals and their gear, power, refresh, turns,
// the battle). The server is shared by all tests, so every player is new and ranks are read from it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using UnityEngine;
using Xunit;

/// <summary>
/// Every player and rival comes from NewId, because the PvP server is shared by all tests and keeps
/// their records.
/// </summary>
public class PvpTests : MenuTest
{
    public PvpTests(ServerFixture server) : base(server) { }

    /// <summary>
    /// The game and these helpers post to this address, and the fixture's proxy routes it to the
    /// test server.
    /// </summary>
    const string Battle = "http://zenrovia.net/PvPBattle.php";

    /// <summary>
    /// The result is the prefix plus the first seven hex digits of a new Guid, e.g. "N3f9a1c2":
    /// eight characters, which a PvP name accepts.
    /// </summary>
    static string NewId(string prefix) { return prefix + Guid.NewGuid().ToString("N").Substring(0, 7); }

    static string Post(params string[] fields)
    {
        var form = new Dictionary<string, string>();
        // Fields are read as name/value pairs, and an odd last field is dropped: ("a", "1", "b")
        // posts only a=1.
        for (int i = 0; i + 1 < fields.Length; i += 2) form[fields[i]] = fields[i + 1];
        using (var http = new HttpClient())
            return http.PostAsync(Battle, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
    }

    /// <summary>The server's record of a player: rank#country#turns#name#isBlock, or "0".</summary>
    static string Record(string user)
    {
        using (var http = new HttpClient())
            return http.GetStringAsync(Battle + "?getRank=1&userID=" + user).Result;
    }

    /// <summary>Another player on the server, as another device registers one: the record and the worn items.</summary>
    static void Rival(string user, string name, int power, List<ItemController> worn)
    {
        // The rival is registered at level 30 with country "fr". Its worn items are then uploaded
        // under the "items" tag, driven to the end so they are on the server before the player
        // looks.
        Post("insertNewUser", "", "userID", user, "userName", name, "power", power.ToString(), "level", "30",
            "country", "fr", "timeZone", "UTC", "isBlock", "0");
        IEnumerator upload = new ES2Web("http://zenrovia.net/ES2PVP.php?webfilename=" + user
            + "&webusername=YOUR_WEB_USERNAME&webpassword=YOUR_WEB_PASSWORD&tag=items").Upload(worn);
        while (upload.MoveNext()) (upload.Current as WWW)?.WaitUntilDone();
    }

    /// <summary>A new player signed in as user at level 20.</summary>
    void SignedInAtLevel20(string user)
    {
        Fresh(user);
        Do("tap LoginFacebook", "wait 1");
        // The player signs in before taking the level code, and the wait lets LoadingShop return
        // to the Menu.
        Code("level20");
        Do("wait 1");
        Assert.Equal("Menu", Engine.SceneName);
    }

    /// <summary>Signs in, enters PvP, registers under name and comes in again, now with a rank and turns.</summary>
    void Registered(string user, string name)
    {
        SignedInAtLevel20(user);
        // The first visit asks for a name. Closing and coming in again makes the screen read the
        // new record, with its rank and turns.
        Do("tap btnPVP", "wait 1", "type NameInput " + name, "tap AcceptName", "wait 1", "tap CloseSelectPVP", "tap btnPVP", "wait 1");
    }

    /// <summary>The place on the PvP screen of the rival of that name.</summary>
    static int Place(string name)
    {
        // The five rival places are searched in order. First throws if the rival isn't shown in
        // any of them.
        return Enumerable.Range(0, 5).First(i => On("RivalName" + i).GetComponent<TextMesh>().text == name);
    }

    [Fact]
    public void ASignedInPlayerOfLevel15RegistersANameAndGetsARankFromTheServer()
    {
        string user = NewId("u"), name = NewId("N");
        SignedInAtLevel20(user);
        Do("tap btnPVP", "wait 1");
        // Before a name is entered, the server has no record for the user, only "0", and the name
        // input is shown.
        Assert.Equal("0", Record(user));
        Assert.True(Shown("NameInput"));
        Do("type NameInput " + name, "tap AcceptName", "wait 1");
        string[] record = Record(user).Split('#');
        // A new record has the chosen name in field 3 and five turns in field 2. The rank in field
        // 0 is the one the game keeps as MyRanking.
        Assert.Equal((name, "5"), (record[3], record[2]));
        Assert.Equal(int.Parse(record[0]), GameManager.MyRanking);

        Do("tap CloseSelectPVP", "tap btnPVP", "wait 1");
        Assert.False(Shown("NameInput"));
        Assert.Equal((name, 5), (GameManager.Myname, GameManager.numberBattlePVP));
        Do("tap GoArena");
        Assert.Equal("GameArena", Engine.SceneName);
    }

    [Fact]
    public void PvpNeedsASignInAndLevel15()
    {
        // With nobody signed in, the PvP screen doesn't open. A signed-in player at level 10 is
        // turned away by level.
        Assert.Contains("[Login First] Please login with Facebook or Google Account to play PVP Mode!", Do("tap btnPVP"));
        Assert.False(Shown("GoPVP"));

        Fresh(NewId("u"));
        Do("tap LoginFacebook", "wait 1");
        Level10();
        Do("tap btnPVP");
        Assert.Equal("Reach level 15 to play PvP", Notice());
        Assert.False(Shown("GoPVP"));
        NoErrors();
    }

    [Fact]
    public void APvpNameHasFourToTwelveLettersOrDigits()
    {
        string user = NewId("u");
        SignedInAtLevel20(user);
        Do("tap btnPVP", "wait 1", "tap AcceptName");
        Assert.Equal("Please enter a name", Notice());
        // Names of 3 and 13 characters fail the length rule and "Bad!" fails the symbol rule. The
        // record stays "0" after each, so nothing reaches the server.
        foreach (var (name, notice) in new[] { ("abc", "Name must be 4 to 12 characters"), ("ThirteenChars", "Name must be 4 to 12 characters"),
            ("Bad!", "Name can't contain symbols") })
        {
            Do("wait 2", "type NameInput " + name, "tap AcceptName");
            Assert.Equal(notice, Notice());
            Assert.Equal("0", Record(user));
        }
        Do("type NameInput Good", "tap AcceptName", "wait 1");
        Assert.Equal("Good", Record(user).Split('#')[3]);
        NoErrors();
    }

    [Fact]
    public void ThePvpScreenShowsRivalsWithTheirGearFromTheServerAndStartsABattle()
    {
        string rival = NewId("r"), rivalName = NewId("R");
        // The rival wears a type-0 item of level 2, colour 1, and a type-1 item of level 3, colour
        // 0. These show as Weapon2 and Head3 on the rival's figure.
        Rival(rival, rivalName, 1234, new List<ItemController> { DataController.GetInfoItemBytype(0, 2, 1), DataController.GetInfoItemBytype(1, 3, 0) });
        string user = NewId("u");
        Registered(user, NewId("N"));
        Do("tap GoPVP", "wait 1");
        // 2652 is the power of a level-20 player who wears nothing.
        Assert.Equal("2652", TextOf("MyPower"));
        Assert.Equal(GameManager.MyRanking.ToString(), TextOf("MyRank"));
        int place = Place(rivalName);
        Assert.Equal(("1234", "30"), (TextOf("RivalPower" + place), TextOf("RivalLevel" + place)));
        // The rival's rank shown is one above the player's.
        Assert.Equal((GameManager.MyRanking - 1).ToString(), TextOf("RivalRank" + place));
        Transform figure = On("RivalSpot" + place).transform.GetChild(0);
        Assert.Equal("Weapon2", figure.GetComponent<EquipmentController>().spriteWeapon.spriteName);
        Assert.Equal("Head3", figure.GetComponent<ClothesPVP>().clothes[0].spriteName);
        Assert.Equal("fr", On("RivalFlag" + place).transform.GetChild(0).GetComponent<tk2dSprite>().spriteName);
        Assert.True(Shown("Turn4"));
        NoErrors();

        Do("tap Rival" + place);
        Assert.Equal("GamePVP", Engine.SceneName);
        // Starting the battle spends a turn on the device and on the server: five becomes four.
        // The enemy's first worn entry reads 3.
        Assert.Equal(4, GameManager.numberBattlePVP);
        Assert.Equal("4", Record(user).Split('#')[2]);
        Assert.Equal((rivalName, 3), (DataController.EnemyPVP.Single().Usename, GameManager.wearEnemyPVP[0]));
    }

    [Fact]
    public void RefreshCostsCoinsAndABattleNeedsATurnThatGemsBuyBack()
    {
        Rival(NewId("r"), NewId("R"), 100, new List<ItemController>());
        string user = NewId("u");
        Registered(user, NewId("N"));
        // Five decreseEnergy posts spend all five turns on the server before the player enters
        // again.
        for (int i = 0; i < 5; i++) Post("decreseEnergy", "", "userID", user);
        Do("tap CloseSelectPVP", "tap btnPVP", "wait 1", "tap GoPVP", "wait 1");
        Assert.False(Shown("Turn0"));
        Do("tap RefreshPVP", "wait 1");
        // Refreshing with only 2000 coins does nothing. After gold50000, 52000 − 20000 leaves
        // 32000.
        Assert.Equal(2000, (int)GameManager.totalCoin);
        Code("gold50000");
        Do("tap RefreshPVP", "wait 1");
        Assert.Equal(32000, (int)GameManager.totalCoin);
        Assert.NotEqual("", TextOf("RivalPower0"));

        Do("tap Rival0");
        Assert.Equal("No battles left", Notice());
        Assert.Equal("Menu", Engine.SceneName);
        // With 50 gems the turn can't be bought. After gem500, 550 − 200 leaves 350, and the
        // server's turns are back at 5.
        Assert.Contains("[Warning] Not enough gems!", Do("tap AddTurn", "tap AddTurnOK"));
        Code("gem500");
        Do("tap AddTurnOK", "wait 1");
        Assert.Equal(350, (int)GameManager.totalGem);
        Assert.True(Shown("Turn4"));
        Assert.Equal("5", Record(user).Split('#')[2]);
        Do("wait 2", "tap AddTurn");
        Assert.Equal("You still have battles left", Notice());
        // Turns spent on another device: the server refuses the battle, and the screen stays without its overlay.
        for (int i = 0; i < 5; i++) Post("decreseEnergy", "", "userID", user);
        Do("wait 2", "tap Rival0", "wait 1");
        // The device still shows turns that the server has already spent.
        Assert.Equal("No connection, please try again", Notice());
        Assert.Equal("Menu", Engine.SceneName);
        Assert.True(Shown("RefreshPVP") && !Shown("LoadingPVP(Clone)"));
        NoErrors();
    }
}
