// The fight jobs: Play from the Menu into the boss fight, the boss fight to its end and back to the shop,
// the arena; then the rules they rest on (crit, armor, reflected damage, lifesteal, the stage rule, a full bag).
using System.Linq;
using UnityEngine;
using Xunit;

public class FightTests : GameTest
{
    public FightTests(ServerFixture server) : base(server) { }

    /// <summary>The attack button touched n times, then the other commands.</summary>
    static string[] Touches(int n, params string[] then)
    {
        return Enumerable.Repeat("touch btnAttack", n).Concat(then).ToArray();
    }

    static BossController Boss() { return GameManager.AllEnemy[0].GetComponent<BossController>(); }
    static PlayerController Player() { return On("Player").GetComponent<PlayerController>(); }

    [Fact]
    public void PlayRunsThroughLoadingIntoTheFurthestStage()
    {
        GameManager.stage = 0;
        Do("tap btnPlay", "wait 1");
        Assert.Equal("Loading", Engine.SceneName);
        Do("wait 1");
        Assert.Equal("GamePlay", Engine.SceneName);
        Assert.Equal(1, (int)GameManager.stage);
        NoErrors();
    }

    [Fact]
    public void ANewPlayerBeatsTheStage1BossAndGoesBackToTheShop()
    {
        Do("scene GamePlay");
        BossController boss = Boss();
        Do(Touches(17));
        Assert.True(boss.HealthMaxBoss <= 0);
        Assert.True(Player().HealthPlayer > 0);
        Assert.Equal(17, (int)GameManager.numberCombo);
        string shown = Do("wait 1", "show");
        Assert.Equal(2100, (int)GameManager.totalCoin);
        Assert.Equal(2, DataController.ItemBags.Count);
        Assert.Equal(2, (int)GameManager.lvPlayer);
        Assert.Equal(2, (int)GameManager.key_stage);
        // The result panel draws this play's drops, and the list starts again for the next play.
        Assert.Contains("ResultTitle", shown);
        Assert.Equal(2, Engine.SceneObjects().Count(g => g.GetComponent<ItemDropShow>() != null));
        Assert.Empty(DataController.ItemDropsInGamePlay);
        Do("wait 3");
        Assert.Equal("Menu", Engine.SceneName);
        NoErrors();
    }

    [Fact]
    public void TheArenaBossTakesHitsThroughTheRpcAndEmotionsShowOnceTheMenuIsOpen()
    {
        Do("scene GameArena");
        BossControllerPVP boss = On("BossArena").GetComponent<BossControllerPVP>();
        float full = boss.HealthMaxBoss;
        Do("touch btnAttackArena");
        Assert.Equal(full - (int)GameManager.DamagePlayer, boss.HealthMaxBoss);
        Assert.Equal(-2f, On("Camera").transform.position.x);
        Do("tap Emotion1");
        Assert.False(Shown("EmotionPlayer"));
        Do("tap btnEmotion", "tap Emotion1");
        Assert.Equal("emotion1", On("EmotionPlayer").GetComponent<tk2dSprite>().spriteName);
        // The boss (reach 4) stops 3.95 from the player and hits it.
        Do("wait 2");
        Assert.True(On("PlayerPVP").GetComponent<PlayerPVP>().HealthMaxPlayer < (float)GameManager.HpPlayer);
        NoErrors();
    }

    [Fact]
    public void CritDoublesAHitAtFullCritAndNeverAtNone()
    {
        Do("scene GamePlay");
        float full = Boss().HealthMaxBoss;
        GameManager.CritPlayer = 100;
        Do("touch btnAttack");
        Assert.Equal(full - 120, Boss().HealthMaxBoss);
        GameManager.CritPlayer = 0;
        Do("touch btnAttack");
        Assert.Equal(full - 180, Boss().HealthMaxBoss);
    }

    [Fact]
    public void ABossHitIsLoweredByArmorReflectedAtLeast50AndHealedBackByLifesteal()
    {
        GameManager.ArmorPlayer = 100;
        GameManager.BonusReturnDame = 1;
        GameManager.BonusLifesteal = 50;
        Do("scene GamePlay");
        float full = Boss().HealthMaxBoss;
        // The boss's first attack (attack1, 100) lands once about 2 s in; the next waits its 1.5 s rhythm.
        Do("wait 2");
        Assert.Equal((float)GameManager.HpPlayer - 50, Player().HealthPlayer);
        Assert.Equal(full - 50, Boss().HealthMaxBoss);
        Do("touch btnAttack");
        Assert.Equal((float)GameManager.HpPlayer - 20, Player().HealthPlayer);
        NoErrors();
    }

    [Fact]
    public void OnlyWinningTheFurthestStageOpensTheNext()
    {
        // Stage 0 is behind key_stage 1: its boss (type 0, 500 health) falls to 9 attacks.
        GameManager.stage = 0;
        Do("scene GamePlay");
        Do(Touches(9, "wait 1"));
        Assert.Equal(1, (int)GameManager.key_stage);
        Assert.Equal(50, (int)GameManager.expPlayer);
        Assert.Equal(1, (int)GameManager.lvPlayer);
    }

    [Fact]
    public void AFullBagOf40ShowsTheNoticeInsteadOfTakingADrop()
    {
        for (int i = 0; i < 40; i++) DataController.ItemBags.Add(DataController.GetInfoItemBytype(1, 0, 0));
        Do("scene GamePlay");
        string shown = Do(Touches(17, "show"));
        Assert.Contains("Your bag is full", shown);
        Assert.Equal(40, DataController.ItemBags.Count);
    }

    [Fact]
    public void OnlyATouchOnTheAttackButtonAttacks()
    {
        Do("scene GamePlay");
        float full = Boss().HealthMaxBoss;
        Do("touch BossSprite", "touch PlayerSprite");
        Assert.Equal(full, Boss().HealthMaxBoss);
    }
}
