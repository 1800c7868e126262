// The Menu scene: the main menu and shop hub (ShopController with the shop, gift code and pet panels,
// the player and pets, sound, cloud login and save, the in-app store, the Audio object and the local
// save), and the prefabs it loads by path (UI/Notifice, UI/LoadingPVP, UI/DailyRewards, UI/SystemMission).
using System.Linq;
using Spine.Unity;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Tab order is panel order: index 0 is VIP, 1 Gems, 2 Sets, 3 Items and 4 Chests. The
    /// systemAllShop lookups below depend on this.
    /// </summary>
    static readonly string[] shopTabs = { "VIP", "Gems", "Sets", "Items", "Chests" };
    /// <summary>
    /// Indexed by item type: type 0 is Weapon and type 4 is Leg.
    /// </summary>
    static readonly string[] pieces = { "Weapon", "Head", "Armor", "Glove", "Leg" };

    static void Menu()
    {
        // The music source comes first: ShopController plays the Audio object's first AudioSource.
        var audio = Build.Obj("Audio");
        audio.tag = "Audio";
        // This first source loops the music.
        audio.AddComponent<AudioSource>().loop = true;
        var sounds = audio.AddComponent<AudioController>();
        // The second AudioSource plays the effect clips.
        sounds.audioEffect = audio.AddComponent<AudioSource>();
        // The clips are named but hold no sound data (see Clip).
        sounds.clipButton = Clip("Button");
        sounds.clipError = Clip("Error");
        sounds.clipSellItem = Clip("SellItem");
        sounds.clipCraftSuccess = Clip("CraftSuccess");
        sounds.clipBlood = Clip("Blood");
        // NewSaveGame keeps itself across scenes, so it is built only by the first load.
        if (!Engine.SceneObjects().Any(g => g.GetComponent<NewSaveGame>() != null))
            Build.Obj("SaveGame").AddComponent<NewSaveGame>();

        var root = Build.Obj("Menu");
        var shopObject = Build.Obj("Shop", root);
        // Most Menu buttons send their message to this Shop object, where ShopController handles
        // it.
        shopObject.tag = "Shop";
        var shop = shopObject.AddComponent<ShopController>();
        shop.btnPlay = Build.Button("btnPlay", root, shopObject, "OnclickPlay");
        Build.Button("btnPVP", root, shopObject, "OnclickPVP");
        Build.Button("btnShop", root, shopObject, "OnclickShop");
        Build.Button("btnMission", root, shopObject, "OnclickMission");
        shop.btnGift = Build.Button("btnGift", root, shopObject, "OnclickGift");
        Build.Button("btnPet", root, shopObject, "OnclickPet");
        shop.btnSettingBottom = Build.Button("btnSetting", root, shopObject, "OnclickSettingBottom");
        shop.btnBag = Build.Button("btnBag", root, shopObject, "OnClickBag");
        shop.btnUpgrade = Build.Button("btnUpgrade", root, shopObject, "OnclickUpgrade");
        shop.btnCraft = Build.Button("btnCraft", root, shopObject, "OnclickCraft");
        shop.btnRank = Build.Button("btnRank", root, shopObject, "ShowRank");
        shop.btnRate = Build.Button("btnRate", root, shopObject, "OpenRate");
        shop.btnGiftCode = Build.Button("btnGiftCode", root, shopObject, "OnclickGiftCode");
        Build.Button("btnRestore", root, shopObject, "Restore");
        shop.texhMeshCoin = Build.Text("CoinText", root);
        shop.texhMeshGem = Build.Text("GemText", root);
        // Both add buttons call OnClickAdd without an index, so they get no IndexController.
        shop.arrButtonAdd = new[] { Build.Button("AddCoin", root, shopObject, "OnClickAdd"), Build.Button("AddGem", root, shopObject, "OnClickAdd") };

        shop.Sound = Build.Obj("Sound", root);
        var soundMenu = shop.Sound.AddComponent<SoundMenu>();
        // The sound buttons target the Sound object itself, where SoundMenu receives their
        // messages.
        soundMenu.soundON = Build.Button("soundON", shop.Sound, shop.Sound, "OnclickSoundOn");
        soundMenu.soundOff = Build.Button("soundOff", shop.Sound, shop.Sound, "OnclickSoundOff");

        shop.Player = Build.Obj("Player", root);
        // BGChe starts hidden.
        shop.Player.AddComponent<PlayerMenu>().BGChe = Build.Off(Build.Sprite("BGChe", shop.Player, "BGChe").gameObject);
        // This calls the two-string Skeleton overload below, which loops "stand" and also knows
        // "run".
        Skeleton(Build.Obj("PlayerSkeleton", shop.Player), "stand", "run");
        shop._pets = new GameObject[3];
        // The three pets are plain sprites at the menu root.
        for (int i = 0; i < 3; i++) shop._pets[i] = Build.Sprite("Pet" + i, root, "Pet" + i).gameObject;
        // Only pet 2 gets a skeleton, looping "stand".
        Skeleton(shop._pets[2], "stand", "move");
        shop.pointRed = Build.Sprite("MissionDot", root, "RedDot").gameObject;
        shop._effectSet = Build.Sprite("EffectSet", root, "SetEffect").gameObject;
        // There is a single spawn point, at x -3.
        shop.pointInstanceMan = new[] { Build.Obj("ManPoint", root, -3, 0).transform };
        shop.AudioClipClip = new[] { Clip("Menu0"), Clip("Menu1") };
        // The tutorial prefabs are blank single-sprite objects.
        shop.Tutorial = Engine.Prefab(() => Blank("Tutorial", "TutorialPointer"));
        shop.manTutorial = Engine.Prefab(() => Blank("TutorialMan", "TutorialMan"));
        shop.HandTutorial = Engine.Prefab(() => Blank("TutorialHand", "TutorialHand"));
        shop.SystemGift = Engine.Prefab(GiftPrefab);

        // This one object is handed to the gift code panel and to the VIP, Sets, Items and Chests
        // tabs. DailyRewards and SystemMission make their own Prefab("UI/Notifice") calls.
        GameObject notifice = Prefab("UI/Notifice");
        // Build.Off returns the GameObject, so the SystemPet component is added to the hidden
        // object.
        var pet = Build.Off(Build.Obj("SystemPet", root)).AddComponent<SystemPet>();
        pet.board = Build.Obj("PetBoard", pet.gameObject);
        pet.btnBuy = new GameObject[3];
        pet.btnUpgrade = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Index i goes into an IndexController, so one OnclickBuy and one OnclickUprade
            // handler serve all three pets.
            pet.btnBuy[i] = Build.Button("BuyPet" + i, pet.board, pet.gameObject, "OnclickBuy", i);
            pet.btnUpgrade[i] = Build.Button("UpgradePet" + i, pet.board, pet.gameObject, "OnclickUprade", i);
        }
        // Each named array that is still empty gets three blank children on the SystemPet object,
        // not on the board: textmeshLevel0 to textmeshLevel2, and so on. Shown fields that are not
        // arrays and still null get one child each. Arrays not named here, and arrays already
        // filled, are left alone.
        Build.Fill(pet, "textmeshLevel", 3, "textmeshIncrease", 3, "btnMax", 3, "textMeshPrice", 3, "SpritegemandCoin", 3);
        Build.Button("ClosePet", pet.board, pet.gameObject, "OnclickClose");
        shop._systemPet = pet.gameObject;

        var code = Build.Off(Build.Obj("SystemGiftCode", root)).AddComponent<Giftcode>();
        code.Board = Build.Obj("CodeBoard", code.gameObject);
        code.texhMeshCode = Build.Text("CodeText", code.Board);
        // The text input shows what is typed through CodeText, so "type CodeInput ABC" changes the
        // text that Show prints for CodeText.
        code.textIP = Build.Obj("CodeInput", code.Board).AddComponent<tk2dUITextInput>();
        code.textIP.inputLabel = code.texhMeshCode;
        code.Notifice = notifice;
        code.systemBonusGiftCode = Engine.Prefab(() =>
        {
            var g = Build.Obj("GiftCodeBonus");
            g.AddComponent<BonusGiftCode>().textMeshBonus = Build.Text("GiftCodeBonusText", g);
            Build.Button("CloseGiftCodeBonus", g, g, "OnclickClose");
            return g;
        });
        code._systemPet = pet;
        Build.Button("AcceptCode", code.Board, code.gameObject, "OnclickAccept");
        Build.Button("Fanpage", code.Board, code.gameObject, "Onclickfanpage");
        Build.Button("CloseCode", code.Board, code.gameObject, "OnclickClose");
        shop.SystemGiftCode = code.gameObject;

        // The shop starts hidden.
        var tabs = Build.Off(Build.Obj("SystemShop", root)).AddComponent<SystemShopController>();
        tabs.Board = Build.Obj("ShopBoard", tabs.gameObject);
        tabs.btnAllShopON = new GameObject[5];
        tabs.btnAllShopOFF = new GameObject[5];
        tabs.systemAllShop = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // For each tab, "Tab"+name is the button, "Tab"+name+"On" is its lit sprite and
            // "Shop"+name is its panel. For example, TabVIP, TabVIPOn and ShopVIP.
            tabs.btnAllShopON[i] = Build.Sprite("Tab" + shopTabs[i] + "On", tabs.Board, "TabOn").gameObject;
            tabs.btnAllShopOFF[i] = Build.Button("Tab" + shopTabs[i], tabs.Board, tabs.gameObject, "OnclickBtnAllShop", i);
            // Every panel starts hidden.
            tabs.systemAllShop[i] = Build.Off(Build.Obj("Shop" + shopTabs[i], tabs.Board));
        }
        Build.Button("CloseShop", tabs.Board, tabs.gameObject, "OnclickClose");
        shop.SystemShop = tabs.gameObject;

        // The VIP panel is index 0, matching shopTabs.
        var vip = tabs.systemAllShop[0].AddComponent<SystemVIP>();
        vip.btnBuy = Build.Button("BuyVIP", vip.gameObject, vip.gameObject, "OnclickBuyVIP");
        vip.ImageVip = Build.Sprite("ImageVIP", vip.gameObject, "VIP").gameObject;
        // The VIP text starts hidden; the field holds its GameObject.
        vip.textMeshVIP = Build.Off(Build.Text("VIPActive", vip.gameObject, "VIP").gameObject);
        vip.Notifice = notifice;
        // With no sizes given, only the VIP's null non-array display fields get blank children.
        Build.Fill(vip);

        var gemCoin = tabs.systemAllShop[1].AddComponent<SystemGemCoin>();
        gemCoin.ShopCon = shop;
        for (int i = 0; i < 5; i++)
        {
            // Index i tells the handlers which of the five packs was chosen.
            Build.Button("BuyGem" + i, gemCoin.gameObject, gemCoin.gameObject, "OnclickBuyGem", i);
            Build.Button("Exchange" + i, gemCoin.gameObject, gemCoin.gameObject, "OnclickExchangeCoin", i);
        }

        // Set k+1 holds a weapon of level k and types 1-4 of level k+7, colour 4 (InappController grants the same).
        var sets = tabs.systemAllShop[2].AddComponent<SystemSetController>();
        sets.Notifice = notifice;
        // Ten sets of five pieces each. For example, k = 2 gives the button BuySet2 with icons
        // Set2Weapon at level 2 and Set2Head to Set2Leg at level 9.
        for (int k = 0; k < 10; k++)
        {
            var buy = Build.Button("BuySet" + k, sets.gameObject, sets.gameObject, "OnClickBuy", k);
            for (int type = 0; type < 5; type++)
            {
                var icon = Build.Obj("Set" + k + pieces[type], buy).AddComponent<ItemShop>();
                icon.typeOfItem = type;
                icon.levelID = type == 0 ? k : k + 7;
                icon.colorItem = 4;
                // All four layers go on the icon object itself, with the item sprite first, which
                // is the one GetComponent returns for Show.
                Layers(icon.gameObject, out icon.spriteItem, out icon.spriteLight, out icon.spriteBorderBox, out icon.spriteBgBox);
                // Each icon is a tap target under its set's buy button, sending OnclickMySeft to
                // itself.
                Build.MakeButton(icon.gameObject, icon.gameObject, "OnclickMySeft");
            }
        }

        var items = tabs.systemAllShop[3].AddComponent<SystemItemController>();
        items.ItemRf = Engine.Prefab(() =>
        {
            var g = Build.Obj("ItemTile");
            var tile = g.AddComponent<ItemRefresh>();
            Layers(g, out tile.spriteItem, out tile.spriteLight, out tile.spriteBorderBox, out tile.spriteBgBox);
            tile.textMeshName = g.AddComponent<tk2dTextMesh>();
            tile.EffTim = Build.Off(Build.Sprite("EffTim", g, "EffTim").gameObject);
            tile.EffVang = Build.Off(Build.Sprite("EffVang", g, "EffVang").gameObject);
            Build.MakeButton(g, g, "OnclickMySeft");
            return g;
        });
        items.PosItemRefresh = new GameObject[5];
        items.btnBuy = new GameObject[5];
        items.soldOut = new GameObject[5];
        items.Imageresource = new tk2dSprite[5];
        items.TexhmeshPirce = new tk2dTextMesh[5];
        for (int i = 0; i < 5; i++)
        {
            // The five slots are placed at x = 1.5i - 3, so they run from -3 to 3 in steps of 1.5,
            // at y 0.5.
            items.PosItemRefresh[i] = Build.Obj("ItemSlot" + i, items.gameObject, 1.5f * i - 3, 0.5f);
            items.PosItemRefresh[i].AddComponent<SlotLabel>().content = "ItemTile" + i;
            items.btnBuy[i] = Build.Button("BuyItem" + i, items.gameObject, items.gameObject, "OnclickBuyItem", i);
            // The buy button gets its own sprite in addition to the price icon and the price text
            // children.
            items.btnBuy[i].AddComponent<tk2dSprite>();
            items.Imageresource[i] = Build.Sprite("PriceIcon" + i, items.btnBuy[i]);
            items.TexhmeshPirce[i] = Build.Text("Price" + i, items.btnBuy[i]);
            // The sold-out marks start hidden.
            items.soldOut[i] = Build.Off(Build.Sprite("SoldOut" + i, items.gameObject, "SoldOut").gameObject);
        }
        Build.Button("RefreshItems", items.gameObject, items.gameObject, "Onclickrefresh");
        items._textNotiTime = Build.Text("RefreshTime", items.gameObject);
        // The cost and free labels are stored as GameObjects, not as texts.
        items._labelCost = Build.Text("RefreshCost", items.gameObject, "20").gameObject;
        items._labelFree = Build.Text("RefreshFree", items.gameObject, "Free").gameObject;
        items.Notifice = notifice;
        items.ShopCon = shop;

        var chests = tabs.systemAllShop[4].AddComponent<SystemChestController>();
        chests.Bonus = Engine.Prefab(ChestPrefab);
        chests.Notifice = notifice;
        chests.ShopCon = shop;
        // Six chest kinds, each with an open-one button and an open-ten button sharing index i.
        for (int i = 0; i < 6; i++)
        {
            Build.Button("OpenOne" + i, chests.gameObject, chests.gameObject, "OnclickOpenOneChest", i);
            Build.Button("OpenTen" + i, chests.gameObject, chests.gameObject, "OnclickOpenTenChest", i);
        }

        MenuScreens(root, shop);

        var store = Build.Obj("Inapp", root).AddComponent<InappController>();
        // The store is given the VIP, pet and set controllers built above, so those must exist
        // before this point.
        store.systemVIP = vip;
        store.systemPet = pet;
        store.systemSet = sets;

        var cloud = Build.Obj("DemonSave", root).AddComponent<DemonSave>();
        // Both login buttons sit under LoginButtons, so showing or hiding it covers both at once.
        cloud._btnUser = Build.Obj("LoginButtons", cloud.gameObject);
        Build.Button("LoginFacebook", cloud._btnUser, cloud.gameObject, "CheckData");
        Build.Button("LoginGoogle", cloud._btnUser, cloud.gameObject, "CheckDataGG");
        // The login loading sprite starts hidden.
        cloud._loadingLogin = Build.Off(Build.Sprite("LoadingLogin", cloud.gameObject, "Loading").gameObject);
        Build.Button("CloudSave", cloud.gameObject, cloud.gameObject, "SaveData");
    }

    static void RegisterMenuPrefabs()
    {
        // The notice's text is on the same object as its controller, not on a child.
        Engine.RegisterResource("UI/Notifice", () =>
        {
            var g = Build.Obj("Notifice");
            g.AddComponent<NotificeController>().textMesh = g.AddComponent<tk2dTextMesh>();
            return g;
        });
        Engine.RegisterResource("UI/LoadingPVP", () => Blank("LoadingPVP", "Loading"));
        Engine.RegisterResource("UI/DailyRewards", () =>
        {
            var g = Build.Obj("DailyRewards");
            var daily = g.AddComponent<DailyRewards>();
            daily.Board = Build.Obj("DailyBoard", g);
            daily.btnGet = new GameObject[28];
            daily.received = new GameObject[28];
            // Twenty-eight days, GetDay0 to GetDay27. Each day's button carries its day index, and
            // each has a "Received" sprite.
            for (int i = 0; i < 28; i++)
            {
                daily.btnGet[i] = Build.Button("GetDay" + i, daily.Board, g, "GetBonus", i);
                daily.received[i] = Build.Sprite("ReceivedDay" + i, daily.Board, "Received").gameObject;
            }
            daily.Notifice = Prefab("UI/Notifice");
            Build.Button("CloseDaily", daily.Board, g, "OnclickClose");
            return g;
        });
        Engine.RegisterResource("UI/SystemMission", () =>
        {
            var g = Build.Obj("SystemMission");
            var mission = g.AddComponent<SystemMissionController>();
            mission.Board = Build.Obj("MissionBoard", g);
            // Each quest tab has a lit sprite ("On") and a button ("OFF"), as in the shop tabs.
            mission.btnMainOn = Build.Sprite("MainQuestOn", mission.Board, "TabOn").gameObject;
            mission.btnMainOFF = Build.Button("btnMainQuest", mission.Board, g, "OnclickMainQuest");
            mission.btnDailyOn = Build.Sprite("DailyQuestOn", mission.Board, "TabOn").gameObject;
            mission.btnDailyOFF = Build.Button("btnDailyQuest", mission.Board, g, "OnclickDailyQuest");
            mission.SystemMainQuest = Build.Sprite("MainQuests", mission.Board, "MainQuests").gameObject;
            mission.systemDailyQUest = Build.Sprite("DailyQuests", mission.Board, "DailyQuests").gameObject;
            mission.pointRed = Build.Sprite("MainQuestDot", mission.Board, "RedDot").gameObject;
            mission.pointRed1 = Build.Sprite("DailyQuestDot", mission.Board, "RedDot").gameObject;
            mission.Notifice = Prefab("UI/Notifice");
            Build.Button("CloseMission", mission.Board, g, "OnclickClose");
            return g;
        });
    }

    /// <summary>The free gift for a video: a gem, gem or coin prize shown, and OK, No thanks, Close.</summary>
    static GameObject GiftPrefab()
    {
        var g = Build.Obj("SystemGift");
        var gift = g.AddComponent<SystemGift>();
        // The three prize displays start hidden. The prize sprite sits inside the hidden jewel
        // object.
        gift.bonusGem = Build.Off(Build.Sprite("GiftGems", g, "gem2").gameObject);
        gift.bonusCoin = Build.Off(Build.Sprite("GiftCoins", g, "Coin").gameObject);
        gift.bonusJewels = Build.Off(Build.Obj("GiftJewel", g));
        gift.spriteBonusJewels = Build.Sprite("GiftJewelSprite", gift.bonusJewels);
        gift.texhMeshQuestion = Build.Text("GiftQuestion", g);
        // Fill runs after the named fields are set, so it only gives blank children to display
        // fields still null.
        Build.Fill(gift);
        // The buttons target the gift object itself, where SystemGift receives their messages.
        Build.Button("GiftOK", g, g, "OnclickOK");
        Build.Button("GiftNoThanks", g, g, "OnclickNoThanks");
        Build.Button("GiftClose", g, g, "OnclickClose");
        return g;
    }

    /// <summary>An opened chest: its prizes are item and gem icons that put themselves into the bags.</summary>
    static GameObject ChestPrefab()
    {
        var g = Build.Obj("ChestBonus");
        var chest = g.AddComponent<BonusChest>();
        // The icon prefabs are built each time ChestPrefab runs.
        chest.itemBonus = Engine.Prefab(() =>
        {
            var p = Build.Obj("ItemBonus");
            var item = p.AddComponent<ItemBonus>();
            // The item prize uses the same four layers as the shop tiles, but has no button.
            Layers(p, out item.spriteItem, out item.spriteLight, out item.spriteBorderBox, out item.spriteBgBox);
            item.textMeshName = p.AddComponent<tk2dTextMesh>();
            item.EffTim = Build.Off(Build.Sprite("EffTim", p, "EffTim").gameObject);
            item.EffVang = Build.Off(Build.Sprite("EffVang", p, "EffVang").gameObject);
            return p;
        });
        chest.jewelBonus = Engine.Prefab(() =>
        {
            var p = Build.Obj("JewelBonus");
            var jewel = p.AddComponent<JewelBonus>();
            // The gem prize keeps its sprite and text on one object.
            jewel.spriteItem = p.AddComponent<tk2dSprite>();
            jewel.texhMeshName = p.AddComponent<tk2dTextMesh>();
            return p;
        });
        Build.Button("CloseChest", g, g, "OnclickClose");
        return g;
    }

    /// <summary>An item icon's four sprite layers on one object, so `show` gives one line an icon (the item's sprite).</summary>
    static void Layers(GameObject g, out tk2dSprite item, out tk2dSprite light, out tk2dSprite border, out tk2dSprite background)
    {
        // Keep this order: item comes first, so Show reads the item layer.
        item = g.AddComponent<tk2dSprite>();
        light = g.AddComponent<tk2dSprite>();
        border = g.AddComponent<tk2dSprite>();
        background = g.AddComponent<tk2dSprite>();
    }

    static GameObject Blank(string name, string sprite)
    {
        var g = Build.Obj(name);
        // The sprite name is set right away.
        g.AddComponent<tk2dSprite>().SetSprite(sprite);
        return g;
    }

    /// <summary>
    /// The clip only carries a name.
    /// </summary>
    static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    /// <summary>A placeholder skeleton that loops the first animation and knows the others (1 second each).</summary>
    static void Skeleton(GameObject g, params string[] animations)
    {
        // At least one animation name is needed: the first is the one that loops, and each
        // animation is 1 s long.
        var skeleton = g.AddComponent<SkeletonAnimation>();
        skeleton.skeletonDataAsset = new SkeletonDataAsset
        {
            animations = animations.Select(a => new SkeletonDataAsset.AnimationEntry(a, 1f)).ToArray()
        };
        skeleton.loop = true;
        skeleton.AnimationName = animations[0];
    }
}
