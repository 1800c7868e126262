// The loading scenes, the boss fight, the arena and the PvP battle.
using Spine.Unity;
using Spine.Unity.Modules;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The ground line of the fight: bosses stand on it, drops land above it.</summary>
    const float Ground = -2.55f;

    /// <summary>
    /// Each name is tied to a builder that the engine calls when that scene loads. "Loading" leads
    /// on to GamePlay and "LoadingShop" back to the Menu, through the LoadingController's
    /// nextScene.
    /// </summary>
    static void RegisterFightScenes()
    {
        Engine.RegisterScene("Loading", () => Loading("GamePlay"));
        Engine.RegisterScene("LoadingShop", () => Loading("Menu"));
        // No script of the game reads the rival's stats that PVPShopController.SetWearPVP stores, so the
        // battle is a plain scene that goes back to the Menu, where ShopController reopens the PvP list.
        Engine.RegisterScene("GamePVP", () => Loading("Menu"));
        Engine.RegisterScene("GamePlay", GamePlay);
        Engine.RegisterScene("GameArena", GameArena);
    }

    static void Loading(string next)
    {
        // The loading scene is a single root object holding the controller, plus a text child that
        // Show lists.
        var g = Build.Obj("Loading");
        g.AddComponent<LoadingController>().nextScene = next;
        Build.Text("LoadingText", g, "Loading...");
    }

    // ---- the boss fight ----

    static void GamePlay()
    {
        // The player stands on the Ground line at x 0; the bosses are built at x 5 on the same
        // line.
        var player = Build.Obj("Player", null, 0, Ground);
        player.tag = "Player";
        Build.Sprite("PlayerSprite", player, "Player");
        var controller = player.AddComponent<PlayerController>();
        // The box is wide: the player picks up what falls in the boss's reach without walking.
        Build.Box(player, 12, 4);
        // With gravity off, the player's Rigidbody2D keeps it on the Ground line instead of
        // letting it fall onto the platform.
        player.AddComponent<Rigidbody2D>().gravityScale = 0;
        PlayerSkeleton(player);
        // The combo counter is hidden, 3 units above the player, and its number text is a child of
        // it.
        var combo = Build.Off(Build.Obj("Combo", player, 0, 3));
        combo.AddComponent<Combo>().textMeshNumberCombo = Build.Text("ComboNumber", combo);
        controller.combo = combo;
        // This one TextBlood prefab is shared by the player, the coins and every boss through
        // BossParts.
        var textBlood = TextBlood();
        controller.systemBlood = textBlood;

        Build.Obj("Camera").AddComponent<CameraFollow>().Player = player;
        // The platform's centre is at -2.55 - 1.05 = -3.6 and its box is 1 high, so it spans y
        // -4.1 to -3.1, below the Ground line. At 80 wide it reaches far past the boss's start at
        // x 5.
        var platform = Build.Obj("Platform", null, 0, Ground - 1.05f);
        platform.tag = "Platform";
        Build.Box(platform, 80, 1);

        var ui = Build.Obj("UI");
        // The attack button has a 3D BoxCollider and no tk2dUIItem, so it is driven with the touch
        // command, not tap.
        var btn = Build.Obj("btnAttack", ui, 6, -3);
        btn.AddComponent<BoxCollider>();
        btn.AddComponent<BtnAttackController>().Player = player;
        Build.Sprite("PointRed", btn, "PointRed").gameObject.AddComponent<PointRed>();

        var instance = Build.Obj("InstanceEnemy");
        instance.tag = "InstanceEnemy";
        var enemies = instance.AddComponent<InstanceEnemyController>();
        // The result panel starts hidden under UI, one unit up; it is handed to the enemy
        // controller.
        var panel = Build.Off(Build.Obj("ResultPanel", ui, 0, 1));
        Build.Text("ResultTitle", panel, "Stage won! Drops:");
        enemies.resultPanel = panel;
        enemies.itemDropShow = Engine.Prefab(ItemDropShow).GetComponent<ItemDropShow>();
        // The jewel display prefab is built inline; its sprite is the only shown part it holds.
        enemies.jewelDropShow = Engine.Prefab(() =>
        {
            var g = Build.Obj("JewelDropShow");
            g.AddComponent<JewelDropShow>().spriteJewel = Build.Sprite("SpriteJewel", g);
            return g;
        }).GetComponent<JewelDropShow>();

        // One set of effect, drop and projectile prefabs is built once and handed to every boss.
        // So there is one Blood prefab and one Coin prefab, not one per boss.
        var parts = new BossParts
        {
            blood = Engine.Prefab(() => Effect("Blood")),
            systemBlood = textBlood,
            coin = Engine.Prefab(() => Coin(textBlood)),
            itemDrop = Engine.Prefab(ItemDrop),
            jewels = Engine.Prefab(JewelDrop),
            effBoss2 = Engine.Prefab(() => Effect("EffBoss2")),
            eff2Boss2 = Engine.Prefab(() => Effect("Eff2Boss2")),
            bulletBoss7 = Engine.Prefab(() => Effect("BulletBoss7")),
            bulletDragon2 = Engine.Prefab(() => Effect("BulletDragon2")),
            bulletWitch1 = Engine.Prefab(() => Projectile("BulletWitch1")),
            skillWitch = Engine.Prefab(() => Projectile("SkillWitch")),
            bulletBoss9 = Engine.Prefab(() => Projectile("BulletBoss9")),
            skillBoss7 = Engine.Prefab(() => Projectile("SkillBoss7")),
            skillBoss72 = Engine.Prefab(() => Projectile("SkillBoss72")),
        };
        // One boss a type, in type order, as InstanceEnemyController picks them by stage.
        enemies.Boss = new GameObject[GameManager.damageEnemy.Length];
        // There is one boss prefab for each entry of GameManager.damageEnemy, with index t used as
        // the boss type.
        for (int t = 0; t < enemies.Boss.Length; t++)
        {
            // The copy is needed because a C# for loop has one shared variable. Without it, every
            // lambda would read t after the loop ends, and every boss would get the type equal to
            // the array's length.
            int type = t;
            // Boss does not run here: Engine.Prefab is handed the lambda that builds it.
            enemies.Boss[t] = Engine.Prefab(() => Boss(type, parts));
        }
    }

    /// <summary>
    /// BossParts just bundles the shared prefabs so Boss can take them as one argument.
    /// </summary>
    class BossParts
    {
        public GameObject blood, systemBlood, coin, itemDrop, jewels, effBoss2, eff2Boss2, bulletBoss7, bulletDragon2,
            bulletWitch1, skillWitch, bulletBoss9, skillBoss7, skillBoss72;
    }

    static GameObject Boss(int type, BossParts p)
    {
        // The name and the sprite follow the type: type 33 gives "Boss33" with sprite "Boss33".
        var g = Build.Obj("Boss" + type, null, 5, Ground);
        g.tag = "Enemy";
        Build.Sprite("BossSprite", g, "Boss" + type);
        g.AddComponent<SkeletonAnimation>().skeletonDataAsset = BossData(type);
        var boss = g.AddComponent<BossController>();
        boss.typeOfBoss = type;
        boss.speed = 1.5f;
        // Gravity is off, as for the player, so the boss stays on the Ground line; its 2-by-3 box
        // is what hits are checked against.
        g.AddComponent<Rigidbody2D>().gravityScale = 0;
        Build.Box(g, 2, 3);
        g.AddComponent<ExplosionRagdoll2D>();
        g.AddComponent<SkeletonRagdoll2D>();
        // The health bar fields are filled through out parameters, so the same builder serves
        // BossControllerPVP in the arena.
        HealthBar(g, out boss.barHealth, out boss.healthClipBoss);
        boss.blood = p.blood;
        boss.systemBlood = p.systemBlood;
        boss.coin = p.coin;
        boss.ItemDrop = p.itemDrop;
        boss.Jewels = p.jewels;
        boss.effBoss2 = p.effBoss2;
        boss.eff2Boss2 = p.eff2Boss2;
        boss.bulletBoss7 = p.bulletBoss7;
        boss.bulletDragon2 = p.bulletDragon2;
        boss.bulletWitch1 = p.bulletWitch1;
        boss.skillWitch = p.skillWitch;
        boss.bulletBoss9 = p.bulletBoss9;
        boss.skillBoss7 = p.skillBoss7;
        boss.skillBoss72 = p.skillBoss72;
        // The dragons and the last bosses play their bullets as a second skeleton beside the body.
        if (type == 33 || type == 37 || type == 38)
        {
            // Nothing listens to its events, so its data has lengths alone.
            boss.AnimBullet = Build.Obj("AnimBullet", g).AddComponent<SkeletonAnimation>();
            // These six names match the animations BossData gives that include "stand", "attack1"
            // and the skills, but without any events.
            boss.AnimBullet.skeletonDataAsset = Skeleton(Anim("stand", 1f), Anim("attack1", 1f), Anim("skill1", 1.2f),
                Anim("skill3", 1.2f), Anim("skill4x", 1.2f), Anim("skill4", 1.2f));
        }
        return g;
    }

    static void HealthBar(GameObject boss, out GameObject bar, out tk2dClippedSprite clip)
    {
        // The bar sits 2 units above its boss and moves with it, because it is a child of the
        // boss.
        bar = Build.Obj("BarHealth", boss, 0, 2);
        clip = Build.Obj("HealthClip", bar).AddComponent<tk2dClippedSprite>();
        clip.SetSprite("HealthBoss");
    }

    /// <summary>
    /// Every animation BossController names. Attacks raise their event half-way: "hit" in attack1 (types
    /// 31 and 36 act on "skill" there), "skill" in the others, and the dragon's skill1 raises "sound".
    /// </summary>
    static SkeletonDataAsset BossData(int type)
    {
        // Every event fires at half the animation's length: attack1 (1 s) raises its event at 0.5
        // s, and skill1 (1.2 s) at 0.6 s. For type 33 skill1 raises "sound" instead of "skill",
        // and for types 31 and 36 attack1 raises "skill" instead of "hit". "move", "hit" and
        // "stand" have no event.
        return Skeleton(Anim("move", 1f), Anim("hit", 0.5f), Anim("stand", 1f),
            Anim("attack1", 1f, type == 31 || type == 36 ? "skill" : "hit"), Anim("attack2", 1f, "skill"),
            Anim("attack3", 1f, "skill"), Anim("skill1", 1.2f, type == 33 ? "sound" : "skill"),
            Anim("skill3", 1.2f, "skill"), Anim("skill4x", 1.2f, "skill"), Anim("skill4", 1.2f, "skill"));
    }

    /// <summary>
    /// The entries are stored in the order given.
    /// </summary>
    static SkeletonDataAsset Skeleton(params SkeletonDataAsset.AnimationEntry[] animations)
    {
        return new SkeletonDataAsset { animations = animations };
    }

    static SkeletonDataAsset.AnimationEntry Anim(string name, float length, string ev = null)
    {
        // With no event name the animation has no events; otherwise it has exactly one, at length
        // / 2.
        return ev == null ? new SkeletonDataAsset.AnimationEntry(name, length)
            : new SkeletonDataAsset.AnimationEntry(name, length, new SkeletonDataAsset.EventEntry(ev, length / 2));
    }

    static void PlayerSkeleton(GameObject player)
    {
        // The player's skeleton loops "stand" (1 s) and also knows a 0.3 s "attack".
        var s = Build.Obj("PlayerSkeleton", player).AddComponent<SkeletonAnimation>();
        s.skeletonDataAsset = Skeleton(Anim("stand", 1f), Anim("attack", 0.3f));
        s.loop = true;
        s.AnimationName = "stand";
    }

    /// <summary>The floating number (TextmeshBlood) over a hit or a picked-up coin.</summary>
    static GameObject TextBlood()
    {
        // Each call builds a separate prefab, so GamePlay and GameArena each get their own.
        return Engine.Prefab(() =>
        {
            var g = Build.Obj("TextBlood");
            g.AddComponent<TextmeshBlood>();
            Build.Text("BloodNumber", g);
            return g;
        });
    }

    /// <summary>An effect that plays its sprite clip once and goes away (CompleteAnimController on tk2d).</summary>
    static GameObject Effect(string name)
    {
        var g = Build.Obj(name);
        Build.Sprite(name + "Sprite", g, name);
        // The clip only carries a name and a 0.5 s length.
        g.AddComponent<tk2dSpriteAnimator>().clip = new tk2dSpriteAnimationClip { name = name, length = 0.5f };
        g.AddComponent<CompleteAnimController>().typeOFAnim = 1;
        return g;
    }

    static GameObject Projectile(string name)
    {
        var g = Build.Obj(name);
        Build.Sprite(name + "Sprite", g, name);
        // Projectiles have gravity off and a 1-by-1 box, unlike coins and drops, whose Rigidbody2D
        // keep default gravity.
        g.AddComponent<Rigidbody2D>().gravityScale = 0;
        Build.Box(g, 1, 1);
        g.AddComponent<ProjectileController>();
        return g;
    }

    static GameObject Coin(GameObject textBlood)
    {
        var g = Build.Obj("Coin");
        Build.Sprite("CoinSprite", g, "Coin");
        // Each coin points at the shared TextBlood prefab for its floating number.
        g.AddComponent<CoinGamePlay>().tMCoin = textBlood;
        g.AddComponent<Rigidbody2D>();
        // Coin, item and jewel drops differ only in box size (0.5, 0.8 and 0.6) and in their
        // display fields.
        Build.Box(g, 0.5f, 0.5f);
        return g;
    }

    static GameObject ItemDrop()
    {
        var g = Build.Obj("ItemDrop");
        var drop = g.AddComponent<ItemDropController>();
        // The light and item sprites start without a sprite name, so Show lists nothing for them
        // until one is set.
        drop.spriteLight = Build.Sprite("ItemLight", g);
        drop.spriteItemDrop = Build.Sprite("ItemSprite", g);
        drop.nameItemDrop = Build.Text("ItemName", g);
        g.AddComponent<Rigidbody2D>();
        Build.Box(g, 0.8f, 0.8f);
        return g;
    }

    static GameObject JewelDrop()
    {
        var g = Build.Obj("JewelDrop");
        var drop = g.AddComponent<JewelDropController>();
        drop.spriteItem = Build.Sprite("JewelSprite", g);
        drop.texhMeshName = Build.Text("JewelName", g);
        g.AddComponent<Rigidbody2D>();
        Build.Box(g, 0.6f, 0.6f);
        return g;
    }

    static GameObject ItemDropShow()
    {
        var g = Build.Obj("ItemDropShow");
        var show = g.AddComponent<ItemDropShow>();
        show.spriteBgBox = Build.Sprite("ShowBg", g);
        show.spriteBorderBox = Build.Sprite("ShowBorder", g);
        show.spriteLight = Build.Sprite("ShowLight", g);
        show.spriteItem = Build.Sprite("ShowItem", g);
        // Both highlight sprites start hidden.
        show.EffYellow = Build.Off(Build.Sprite("EffYellow", g, "EffYellow").gameObject);
        show.EffPurple = Build.Off(Build.Sprite("EffPurple", g, "EffPurple").gameObject);
        return g;
    }

    // ---- the arena ----

    static void GameArena()
    {
        var arena = Build.Obj("UIArena");
        var ui = arena.AddComponent<UIArena>();
        // The arena player has a 2-by-4 box, not the 12-by-4 pick-up box of GamePlay, and no
        // Rigidbody2D.
        var player = Build.Obj("PlayerPVP", null, 0, Ground);
        player.tag = "Player";
        Build.Sprite("PlayerSprite", player, "Player");
        player.AddComponent<PlayerPVP>();
        Build.Box(player, 2, 4);
        PlayerSkeleton(player);
        ui._player = player;
        // The emotion sprite is hidden, 3 units above the player, until an emotion icon is chosen.
        ui.emotionPlayer = Build.Sprite("EmotionPlayer", player);
        Build.Off(ui.emotionPlayer.gameObject);
        ui.emotionPlayer.transform.localPosition = new Vector3(0, 3, 0);

        // The arena camera is given the UIArena controller rather than the player object.
        Build.Obj("Camera").AddComponent<CameraFollowPVP>().controller = ui;

        var boss = Build.Obj("BossArena", null, 5, Ground);
        boss.tag = "Enemy";
        Build.Sprite("BossSprite", boss, "Boss0");
        // The arena boss always uses boss type 0's sprite and animations.
        boss.AddComponent<SkeletonAnimation>().skeletonDataAsset = BossData(0);
        var pvp = boss.AddComponent<BossControllerPVP>();
        // A PhotonView is added on the boss object next to BossControllerPVP.
        boss.AddComponent<PhotonView>();
        pvp.speed = 1.5f;
        boss.AddComponent<Rigidbody2D>().gravityScale = 0;
        Build.Box(boss, 2, 3);
        boss.AddComponent<ExplosionRagdoll2D>();
        boss.AddComponent<SkeletonRagdoll2D>();
        HealthBar(boss, out pvp.barHealth, out pvp.healthClipBoss);
        // The arena builds its own Blood and TextBlood prefabs, because GamePlay's BossParts does
        // not exist in this scene.
        pvp.blood = Engine.Prefab(() => Effect("Blood"));
        pvp.systemBlood = TextBlood();

        var btn = Build.Obj("btnAttackArena", arena, 6, -3);
        btn.AddComponent<BoxCollider>();
        btn.AddComponent<BtnAttackArena>().controller = ui;
        // The emotion menu: btnEmotion opens and closes it; each icon, tappable once it has slid out, shows
        // its emotion over the player.
        var menu = Build.Button("btnEmotion", arena, arena, "ShowEmo");
        Build.Sprite("EmotionMenu", menu, "EmotionMenu");
        ui.emotions = new EmotionControll[4];
        for (int i = 0; i < ui.emotions.Length; i++)
        {
            var icon = Build.Obj("Emotion" + i, menu);
            Build.Sprite("EmotionIcon" + i, icon, "emotion" + i);
            var emo = icon.AddComponent<EmotionControll>();
            emo._id = i;
            emo._arenaUI = ui;
            // The icon index runs from 1 to 4 in x, while _id runs from 0 to 3.
            emo.indexEmo = new Vector2(i + 1, 0);
            // The collider must be added before MakeButton: MakeButton only adds a BoxCollider
            // when none exists, so it reuses this one, and emo._box stays the collider the button
            // depends on.
            emo._box = icon.AddComponent<BoxCollider>();
            // A disabled collider makes Show report "[tap: off]" for this icon.
            emo._box.enabled = false;
            // Each icon is both the button and its own message target, so "ChoiceIcon" reaches its
            // EmotionControll.
            Build.MakeButton(icon, icon, "ChoiceIcon");
            ui.emotions[i] = emo;
        }
    }
}
