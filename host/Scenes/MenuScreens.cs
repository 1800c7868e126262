// The bag, item dialog, upgrade and gem screens of the Menu scene, and the PvP screens.
using System;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// The bag with its item dialog, and the upgrade screen (tab 0 upgrade, 1 set gems, 2 merge gems)
    /// with its gem dialog, wired to the shop. The two screens start closed, as the shop opens them;
    /// the dialogs stay active off screen at (0, 10, -1), where their OnTap puts them.
    /// </summary>
    static void MenuScreens(GameObject root, ShopController shop)
    {
        // The one loaded notice object is passed both to the item dialog and to the upgrade
        // screen, so both set the same instance on their Notifice field.
        GameObject notice = Prefab("UI/Notifice");
        // Bag runs before ItemDialog, which needs the bag controller, and Upgrade runs before
        // GemDialog, which needs the upgrade controller, so these four calls keep this order.
        SystemBagController bag = Bag(root, shop);
        ItemDialog(root, shop, bag, notice);
        SystemUpgradeController upgrade = Upgrade(root, shop, notice);
        GemDialog(root, upgrade);
    }

    static SystemBagController Bag(GameObject root, ShopController shop)
    {
        GameObject g = Build.Obj("BagScreen", root);
        SystemBagController bag = g.AddComponent<SystemBagController>();
        bag.Board = Build.Obj("BagBoard", g);
        bag.SystemShop = shop.SystemShop;
        // Six worn slots in two columns from (-7, 3): slot i sits at column i % 2 and row i / 2,
        // so slot 5 lands at (-5.8, 0.6).
        bag.BG_item = Slots(g, "WornSlot", "Worn", 6, -7, 3, 2);
        bag.scroll = Build.Obj("BagScroll", g).AddComponent<tk2dUIScrollableArea>();
        // The 45 bag slots hang under the scroll area's object, nine to a row from (-1, 3), giving
        // five rows; slot 44 lands at (8.6, -1.8).
        bag.BoxRight = Slots(bag.scroll.gameObject, "BagSlot", "BagItem", 45, -1, 3, 9);
        // Two icon prefabs: the worn icon's button sends OnclickMyseft to the icon itself, and the
        // bag icon's button sends OnclickItem.
        bag.demoItem = ItemIcon<ItemInUse>("WornIcon", "OnclickMyseft");
        bag.demoItemuse = ItemIcon<InfoItemController>("BagIcon", "OnclickItem");
        string[] tabs = { "All", "Weapon", "Head", "Armor", "Gloves", "Shoes", "Wings" };
        bag.btnAllTabON = new GameObject[7];
        bag.btnAllTabOFF = new GameObject[7];
        // The loop bound, both arrays and tabs all hold seven entries, so index i is the same tab
        // in each; its off button sends OnclickTab with i to the bag screen, and Label writes the
        // tab's name on both its on sprite and its button.
        for (int i = 0; i < 7; i++)
        {
            bag.btnAllTabON[i] = Build.Sprite("Tab" + i + "On", g, "TabOn").gameObject;
            bag.btnAllTabOFF[i] = Build.Button("Tab" + i, g, g, "OnclickTab", i);
            Label(tabs[i], bag.btnAllTabON[i], bag.btnAllTabOFF[i]);
        }
        bag.player = Figure("BagPlayer", g);
        bag.player1 = Figure("BagPlayer1", g);
        string[] stats = { "Hp", "Attack", "Armor", "Crit", "HpPlus", "AttackPlus", "ArmorPlus", "CritPlus" };
        // ConvertAll keeps the order of stats, so index k is the text named "Bag" + stats[k]; for
        // example index 4 is BagHpPlus.
        bag.TexhMeshInfoPlayer = Array.ConvertAll(stats, s => Build.Text("Bag" + s, g));
        bag._txtPower = Build.Text("BagPower", g);
        bag._arrow = Build.Obj("PowerArrow", g);
        Skeleton(bag._arrow, "up", "down");
        // Both set-effect objects use the same "SetEffect" sprite and differ only in name.
        bag._effectSet = new[] { Build.Sprite("SetEffect0", g, "SetEffect").gameObject, Build.Sprite("SetEffect1", g, "SetEffect").gameObject };
        shop.CloseBag = Build.Button("BagClose", g, g, "Onclickclose");
        Build.Button("BagChest", g, g, "OnclickChest");
        Build.Button("BagShop", g, g, "OnclickItem");
        // Build.Off's result is used as the screen object itself, so the shop holds the finished
        // bag screen, turned off only after all its children exist.
        shop.SystemBag = Build.Off(g);
        // The shop keeps the first bag slot, and below it also gets the first upgrade, gem-bag and
        // gem slots.
        shop.Box1 = bag.BoxRight[0];
        return bag;
    }

    static void ItemDialog(GameObject root, ShopController shop, SystemBagController bag, GameObject notice)
    {
        GameObject g = Build.Obj("ItemInfo", root);
        g.transform.position = new Vector3(0, 10, -1);
        g.tag = "Info";
        DialogInfomationItem d = g.AddComponent<DialogInfomationItem>();
        d.systemBag = bag;
        d.ShopCon = shop.gameObject;
        d.Notifice = notice;
        // Layers fills the dialog's four sprite fields from one "InfoSprite" object, the same four
        // layers ItemIcon gives each icon.
        Layers(Build.Obj("InfoSprite", g), out d.spriteItem, out d.spriteLight, out d.spriteBorderBox, out d.spriteBgBox);
        // The "+N" badge starts hidden, and its sprite and its level text are both added to that
        // one badge object.
        d.Bg_Upgrade = Build.Off(Build.Obj("InfoPlus", g));
        d.spriteBG_Upgrade = d.Bg_Upgrade.AddComponent<tk2dSprite>();
        d.textMeshLevelUpgrade = d.Bg_Upgrade.AddComponent<tk2dTextMesh>();
        d.EffPurple = Build.Off(Build.Sprite("InfoGlowPurple", g, "EffPurple").gameObject);
        d.EffYellow = Build.Off(Build.Sprite("InfoGlowYellow", g, "EffYellow").gameObject);
        string[] info = { "Hp", "Attack", "Armor", "Crit", "Price", "Level", "Name", "Type" };
        // Index k is "Info" + info[k], so index 4 is InfoPrice; the next line takes that price
        // text's object as coinSell.
        d.textMeshInfo = Array.ConvertAll(info, s => Build.Text("Info" + s, g));
        d.coinSell = d.textMeshInfo[4].gameObject;
        d.Line2 = Build.Text("InfoSection", g);
        // Gem slots (none on wings, none in the shop's preview).
        d._systemJewel = Build.Obj("InfoGemPanel", g);
        d.systemJewels = Build.Obj("InfoGems", d._systemJewel);
        d.boxJewels = new GameObject[3];
        d.textMeshJewel = new tk2dTextMesh[3];
        d.JewelText = new GameObject[3];
        // Each of the three gem slots gets a slot sprite and a text under InfoGems; JewelText
        // holds those same texts' objects.
        for (int i = 0; i < 3; i++)
        {
            d.boxJewels[i] = Build.Sprite("InfoGemSlot" + i, d.systemJewels).gameObject;
            d.textMeshJewel[i] = Build.Text("InfoGem" + i, d.systemJewels);
            d.JewelText[i] = d.textMeshJewel[i].gameObject;
        }
        // The gem icon prefab is built with a null parent.
        d.jewel = Engine.Prefab(() => Build.Sprite("InfoGemIcon", null).gameObject);
        // Set bonuses (head, armor, gloves, shoes), skills (weapons), the special bonus.
        d.systemSet = Build.Off(Build.Obj("InfoSet", g));
        d.textMeshSet = new tk2dTextMesh[3];
        d.systemSkill = Build.Off(Build.Obj("InfoSkills", g));
        d.Boxskill = new GameObject[3];
        d.LockSKill = new GameObject[3];
        // One loop fills three set-bonus texts and three skill boxes, and each lock sprite is a
        // child of its own skill box.
        for (int i = 0; i < 3; i++)
        {
            d.textMeshSet[i] = Build.Text("SetBonus" + i, d.systemSet);
            d.Boxskill[i] = Build.Sprite("Skill" + i, d.systemSkill).gameObject;
            d.LockSKill[i] = Build.Sprite("SkillLock" + i, d.Boxskill[i], "Lock").gameObject;
        }
        d.systemSpecial = Build.Obj("InfoSpecialPanel", g);
        d.textMeshSpecial = Build.Text("InfoSpecial", d.systemSpecial);
        // The buttons: a bag item can be worn or sold (yellow and purple ask first), a worn one taken off.
        d.BtnItemNotUse = Build.Off(Build.Obj("BagItemButtons", g));
        // The shop keeps the Equip button.
        shop.Equip = Build.Button("Equip", d.BtnItemNotUse, g, "OnclickEquip");
        Build.Button("SellItem", d.BtnItemNotUse, g, "OnclickSell");
        d.BtnItemUse = Build.Off(Build.Obj("WornItemButtons", g));
        Build.Button("UnEquip", d.BtnItemUse, g, "OnclickUnEquip");
        Build.Button("InfoClose", g, g, "OnTap");
        // The sell question starts hidden; its QuestionNoti's texhMesh is the text mesh added to
        // that same question object.
        d.noti = Build.Off(Build.Obj("SellQuestion", g));
        d.noti.AddComponent<QuestionNoti>().texhMesh = d.noti.AddComponent<tk2dTextMesh>();
        Build.Button("SellOK", d.noti, g, "OnclickOK");
        Build.Button("SellNo", d.noti, g, "OnclickNo");
    }

    static SystemUpgradeController Upgrade(GameObject root, ShopController shop, GameObject notice)
    {
        GameObject g = Build.Obj("UpgradeScreen", root);
        g.tag = "BoxItem";
        SystemUpgradeController up = g.AddComponent<SystemUpgradeController>();
        up.ShopCon = shop.gameObject;
        up.Notifice = notice;
        up.Board = Build.Obj("UpgradeBoard", g);
        up.btnClose = Build.Button("UpgradeClose", g, g, "OnclickClose");
        string[] tabs = { "Upgrade", "Gems", "Merge" };
        up.systemLeft = new GameObject[3];
        up.btnBigOn = new GameObject[3];
        up.btnBigOff = new GameObject[3];
        // For tab i there is an on sprite, an off button sending OnclickBigBtn with i, and a panel
        // named tabs[i] + "Panel"; for example i = 1 gives UpTab1On, UpTab1 and GemsPanel.
        for (int i = 0; i < 3; i++)
        {
            up.btnBigOn[i] = Build.Sprite("UpTab" + i + "On", g, "TabOn").gameObject;
            up.btnBigOff[i] = Build.Button("UpTab" + i, g, g, "OnclickBigBtn", i);
            Label(tabs[i], up.btnBigOn[i], up.btnBigOff[i]);
            up.systemLeft[i] = Build.Obj(tabs[i] + "Panel", g);
        }
        // The worn items (wings aside) to pick from, the picked one and its stats (tabs 0 and 1).
        up.systemItemUpgrade = Build.Obj("UpgradeItems", g);
        // Five slots with five to a row make a single row from (3, 4); slot 4 lands at (7.8, 4).
        up.BoxItemRight = Slots(up.systemItemUpgrade, "UpSlot", "UpItem", 5, 3, 4, 5);
        up.ItemUpgrade = ItemIcon<ItemUpgradeAndCraft>("UpgradeIcon", "OnclickItem");
        // With a null method ItemIcon makes no button, so the picked icon shows the item but
        // answers no tap.
        up.ItemNotUpgrade = ItemIcon<ItemUpgradeAndCraft>("PickedIcon", null);
        // Copies put under PickedItem are renamed "Picked" by its SlotLabel.
        up.BoxItem = Build.Obj("PickedItem", up.systemItemUpgrade, -6, 3);
        up.BoxItem.AddComponent<SlotLabel>().content = "Picked";
        up.textMeshAll = Array.ConvertAll(new[] { "Hp", "Attack", "Armor", "Crit" }, s => Build.Text("Up" + s, up.systemItemUpgrade));
        up.textMeshCoinUpgrade = Build.Text("UpgradePrice", up.systemLeft[0]);
        // The shop keeps the Upgrade button, which sits in panel 0 and sends OnclickUpgrade to the
        // screen.
        shop.btnUpgradeIN = Build.Button("Upgrade", up.systemLeft[0], g, "OnclickUpgrade");
        // Tab 1: the picked item's three gem slots, each taking gems of its type.
        up.boxJewels = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // The three gem slots sit 1.5 apart in panel 1: x is -6, -4.5 and -3, with y at 0.
            GameObject slot = Build.Obj("Slot" + i, up.systemLeft[1], -6 + 1.5f * i, 0);
            slot.AddComponent<IndexJewels>();
            slot.AddComponent<tk2dSprite>();
            Build.Box(slot);
            slot.AddComponent<SlotLabel>().content = "SlotGem" + i;
            up.boxJewels[i] = slot;
        }
        // Each set gem is a sprite with a JewelEquiped component, and its button sends
        // OnclickJewel to the gem itself.
        up.jewel = Engine.Prefab(() =>
        {
            GameObject j = Build.Sprite("SetGem", null).gameObject;
            j.AddComponent<JewelEquiped>();
            return Build.MakeButton(j, j, "OnclickJewel");
        });
        // The shop keeps the Craft button, which sits in panel 1.
        shop.btnCraftIN = Build.Button("Craft", up.systemLeft[1], g, "Craft");
        // Tab 2: two merge boxes, the spot both gems fly to, the price in gems.
        up.BoxItemJoinRight = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // The merge boxes sit at (-6, -2) and (-3, -2), and RunJoin below is placed at -4.5,
            // midway between them.
            GameObject box = Build.Obj("MergeBox" + i, up.systemLeft[2], -6 + 3 * i, -2);
            Build.Box(box);
            box.AddComponent<SlotLabel>().content = "MergeGem" + i;
            up.BoxItemJoinRight[i] = box;
        }
        up.Runjoin = Build.Obj("RunJoin", up.systemLeft[2], -4.5f, -2);
        // RunJoin gets a reference back to the upgrade controller.
        up.Runjoin.AddComponent<RunJoin>().sysUP = up;
        up.textMeshPriceJoin = Build.Text("MergePrice", up.systemLeft[2]);
        Build.Button("Join", up.systemLeft[2], g, "OnclickJoinJewel");
        // The bag's gems (tabs 1 and 2), dragged onto a slot or a merge box.
        up.systemJewel = Build.Obj("GemBag", g);
        SystemJewel gems = up.systemJewel.AddComponent<SystemJewel>();
        // The gem bag holds 36 slots, six to a row from (3, 2); slot 35 lands at (9, -4).
        gems.BoxRight = Slots(up.systemJewel, "GemSlot", "Gem", 36, 3, 2, 6);
        gems.Jewel = Engine.Prefab(() =>
        {
            GameObject j = Build.Obj("BagGem");
            // The gem's controller gets the sprite added to that same gem object, and the object
            // is also given drag handling and a box.
            j.AddComponent<JewelController>().spriteItem = j.AddComponent<tk2dSprite>();
            j.AddComponent<DragJewels>();
            Build.Box(j);
            return Build.MakeButton(j, j, "OnclickJewel");
        });
        // The gem bag gets the very array the upgrade screen holds, not a copy, so both see the
        // same three slot objects.
        gems.boxJewels = up.boxJewels;
        gems.sysUP = up;
        up._eff = Engine.Prefab(() =>
        {
            GameObject e = Build.Obj("CraftEffect");
            Skeleton(e, "Craft");
            return e;
        });
        up._craftTransform = Build.Obj("CraftSpot", g).transform;
        // Like the bag, the upgrade screen is turned off last and handed to the shop.
        shop.systemUpgrade = Build.Off(g);
        // The shop's btnCraftINON is tab 1's off button, the one that opens the gem tab.
        shop.btnCraftINON = up.btnBigOff[1];
        shop.Box1Upgrade = up.BoxItemRight[0];
        shop.box1Jewel = gems.BoxRight[0];
        shop.BoxJewel1 = up.boxJewels[0];
        shop.CloseUpgrade = up.btnClose;
        return up;
    }

    static void GemDialog(GameObject root, SystemUpgradeController up)
    {
        GameObject g = Build.Obj("GemInfo", root);
        g.transform.position = new Vector3(0, 10, -1);
        g.tag = "InfoJewel";
        DialogJewelController d = g.AddComponent<DialogJewelController>();
        d.sysUP = up;
        d.spriteItem = Build.Sprite("GemInfoSprite", g);
        d.textMeshName = Build.Text("GemName", g);
        d.textMeshLevel = Build.Text("GemLevel", g);
        d.textMeshIncrease = Build.Text("GemBonus", g);
        d.textMeshPrice = Build.Text("GemPrice", g);
        // Sell and take-out start hidden.
        d.btnSell = Build.Off(Build.Button("SellGem", g, g, "OnclickSell"));
        d.btnTakeOut = Build.Off(Build.Button("TakeOut", g, g, "OnclickTakeOut"));
        Build.Button("GemInfoClose", g, g, "OnTap");
    }

    /// <summary>n slots in rows of perRow from (x, y), 1.2 apart; slot i names what the code puts in it label + i.</summary>
    static GameObject[] Slots(GameObject parent, string name, string label, int n, float x, float y, int perRow)
    {
        GameObject[] slots = new GameObject[n];
        for (int i = 0; i < n; i++)
        {
            // Column is i % perRow and row is i / perRow in integer division; perRow must be
            // positive, since zero throws DivideByZeroException.
            slots[i] = Build.Obj(name + i, parent, x + i % perRow * 1.2f, y - i / perRow * 1.2f);
            // Each slot's SlotLabel gives label + i as the name of whatever is put under it.
            slots[i].AddComponent<SlotLabel>().content = label + i;
        }
        return slots;
    }

    /// <summary>
    /// An item icon prefab (T is ItemInUse, InfoItemController or ItemUpgradeAndCraft, which share these
    /// fields): the item's sprite on it, its frame, the hidden "+N" badge and colour glows; a button
    /// sending method to the icon itself unless method is null.
    /// </summary>
    static GameObject ItemIcon<T>(string name, string method) where T : Component
    {
        return Engine.Prefab(() =>
        {
            GameObject g = Build.Obj(name);
            T icon = g.AddComponent<T>();
            // A null method skips the button, so that icon gets no tap handling.
            if (method != null) Build.MakeButton(g, g, method);
            Layers(g, out tk2dSprite item, out tk2dSprite light, out tk2dSprite border, out tk2dSprite background);
            // Each Set finds a field by name through reflection, so T needs public fields with
            // exactly these names and types; a missing name makes GetField return null and the
            // call throw.
            Set(icon, "spriteItem", item);
            Set(icon, "spriteLight", light);
            Set(icon, "spriteBorderBox", border);
            Set(icon, "spriteBgBox", background);
            // The badge starts hidden, and its sprite and its level text are both added to that
            // one badge object.
            GameObject plus = Build.Off(Build.Obj("Plus", g));
            Set(icon, "Bg_Upgrade", plus);
            Set(icon, "spriteBG_Upgrade", plus.AddComponent<tk2dSprite>());
            Set(icon, "textMeshLevelUpgrade", plus.AddComponent<tk2dTextMesh>());
            Set(icon, "EffPurple", Build.Off(Build.Sprite("GlowPurple", g, "EffPurple").gameObject));
            Set(icon, "EffYellow", Build.Off(Build.Sprite("GlowYellow", g, "EffYellow").gameObject));
            return g;
        });
    }

    /// <summary>
    /// Type.GetField(string) looks only at public fields, and SetValue throws if the value's type
    /// does not fit the field.
    /// </summary>
    static void Set(object target, string field, object value) { target.GetType().GetField(field).SetValue(target, value); }

    /// <summary>A player figure of the bag: the weapon (its light under it) and the wings.</summary>
    static InfoPlayerController Figure(string name, GameObject parent)
    {
        InfoPlayerController f = Build.Obj(name, parent).AddComponent<InfoPlayerController>();
        f.spriteWeapon = Build.Sprite(name + "Weapon", f.gameObject);
        // The weapon light is a child of the weapon sprite, not of the figure.
        f.spriteWeaponLight = Build.Sprite(name + "WeaponLight", f.spriteWeapon.gameObject);
        f.spriteWings = Build.Sprite(name + "Wings", f.gameObject);
        return f;
    }

    /// <summary>A tab's name, on its button and on the sprite shown while it is open.</summary>
    static void Label(string text, params GameObject[] parts)
    {
        // Every object passed gets its own new text mesh holding the same text.
        foreach (GameObject part in parts) part.AddComponent<tk2dTextMesh>().text = text;
    }

    static void RegisterScreenPrefabs()
    {
        // Each screen is registered as a factory under its resource path; Prefab in Scenes loads
        // such paths.
        Engine.RegisterResource("UI/SelectPVP", () =>
        {
            GameObject g = Build.Obj("SelectPVP");
            SystemPVP s = g.AddComponent<SystemPVP>();
            s.board = Build.Obj("SelectPVPBoard", g);
            s.textmeshPVP = Build.Text("PvpInfo", g);
            s.textmeshArena = Build.Text("ArenaInfo", g);
            Build.Button("GoPVP", g, g, "OnclickPVP");
            Build.Button("GoArena", g, g, "OnclickArena");
            Build.Button("CloseSelectPVP", g, g, "OnclickClose");
            return g;
        });
        Engine.RegisterResource("UI/PVP", PvpScreen);
        Engine.RegisterResource("UI/NamePVP", () =>
        {
            GameObject g = Build.Obj("NamePVP");
            EnterNamePVP n = g.AddComponent<EnterNamePVP>();
            n.Board = Build.Obj("NameBoard", g);
            n.texhMeshCode = Build.Obj("NameLabel", g).AddComponent<TextMesh>();
            n.textIP = Build.Obj("NameInput", g).AddComponent<tk2dUITextInput>();
            // The text input shows its text on the TextMesh of NameLabel.
            n.textIP.inputLabel = n.texhMeshCode;
            Build.Button("AcceptName", g, g, "OnclickAccept");
            Build.Button("CloseName", g, g, "OnclickClose");
            return g;
        });
        Engine.RegisterResource("UI/TopPVP", () =>
        {
            GameObject g = Build.Obj("TopPVP");
            g.AddComponent<TopPVP>().textMeshPower = Build.Text("TopPower", g);
            Build.Button("CloseTop", g, g, "OnclickClose");
            return g;
        });
        // Each of these paths gets an object with no components, named after the path with its
        // first three characters, "UI/", removed; "UI/Spr1" gives "Spr1". Since C# 5 each pass of
        // foreach has its own blank, so each lambda keeps its own path.
        foreach (string blank in new[] { "UI/HistoryPVP", "UI/RewardPVP", "UI/Spr1" })
            Engine.RegisterResource(blank, () => Build.Obj(blank.Substring(3)));
    }

    /// <summary>
    /// The PvP screen: the player's power and rank, five rivals (each a button starting the battle,
    /// with its figure, flag, power, rank, name and level), the turns left, and the add-turn question.
    /// </summary>
    static GameObject PvpScreen()
    {
        GameObject g = Build.Obj("PVPScreen");
        PVPShopController p = g.AddComponent<PVPShopController>();
        p.textMeshpowerPlayer = Build.Text("MyPower", g);
        p.textMeshrankPlayer = Build.Text("MyRank", g);
        // The list of rival figures starts empty; the five-slot arrays below are filled by the
        // loop.
        p.ListUsePVP = new ClothesPVP[0];
        p.textMeshPowerUse = new tk2dTextMesh[5];
        p.textMeshRankUse = new tk2dTextMesh[5];
        p.textMeshLevelUse = new tk2dTextMesh[5];
        p.textMeshNameuse = new TextMesh[5];
        p.flag = new GameObject[5];
        p.countBattlePVP = new GameObject[5];
        p.BoardCharacter = new BoxCollider[5];
        p.pointInstance = new Transform[5];
        for (int i = 0; i < 5; i++)
        {
            // Rival i's button sends OnclickGame with i to the screen, and BoardCharacter[i] is
            // the BoxCollider that button object carries.
            GameObject rival = Build.Button("Rival" + i, g, g, "OnclickGame", i);
            p.BoardCharacter[i] = rival.GetComponent<BoxCollider>();
            p.pointInstance[i] = Build.Obj("RivalSpot" + i, rival).transform;
            p.flag[i] = Build.Obj("RivalFlag" + i, rival);
            p.flag[i].AddComponent<FlagsController>();
            p.textMeshNameuse[i] = Build.Obj("RivalName" + i, rival).AddComponent<TextMesh>();
            p.textMeshPowerUse[i] = Build.Text("RivalPower" + i, rival);
            p.textMeshRankUse[i] = Build.Text("RivalRank" + i, rival);
            p.textMeshLevelUse[i] = Build.Text("RivalLevel" + i, rival);
            // The turn sprites are children of the screen, not of a rival.
            p.countBattlePVP[i] = Build.Sprite("Turn" + i, g, "Turn").gameObject;
        }
        // Figure 0 has no weapon; figure n + 1 holds a weapon of level n (levels 0 to 10).
        p.character = new GameObject[12];
        for (int i = 0; i < p.character.Length; i++)
            p.character[i] = Engine.Prefab(() =>
            {
                // Each figure has a MeshRenderer, a weapon with its light as the weapon's child,
                // and five clothes sprites in the order Head, Armor, Gloves, Shoes and Wings, so
                // clothes[4] is the wings.
                GameObject c = Build.Obj("Figure");
                c.AddComponent<MeshRenderer>();
                EquipmentController e = c.AddComponent<EquipmentController>();
                e.spriteWeapon = Build.Sprite("RivalWeapon", c);
                e.spriteWeaponLight = Build.Sprite("RivalWeaponLight", e.spriteWeapon.gameObject);
                c.AddComponent<ClothesPVP>().clothes = Array.ConvertAll(new[] { "Head", "Armor", "Gloves", "Shoes", "Wings" },
                    s => Build.Sprite("Rival" + s, c));
                return c;
            });
        // The add-turn question starts hidden, and its OK and NO buttons send to the screen.
        p.Question = Build.Off(Build.Obj("AddTurnQuestion", g));
        Build.Button("AddTurnOK", p.Question, g, "OnclickOK");
        Build.Button("AddTurnNo", p.Question, g, "OnclickNO");
        // All of these buttons send their message to the screen object g.
        Build.Button("ClosePVP", g, g, "OnclickClose");
        Build.Button("TopPVPButton", g, g, "OnclickTop");
        Build.Button("RefreshPVP", g, g, "OnclickRefresh");
        Build.Button("HistoryPVPButton", g, g, "OnclickHistory");
        Build.Button("RewardPVPButton", g, g, "OnclickReward");
        Build.Button("AddTurn", g, g, "OnclickAddTurn");
        return g;
    }
}

/// <summary>
/// Names what the code puts into a slot (slot "GemSlot3" holds "Gem3"), so a person can tap or drag
/// the copies it makes by name.
/// </summary>
public class SlotLabel : MonoBehaviour
{
    public string content;

    void LateUpdate()
    {
        // Iterating a Transform gives only its direct children, and all of them get the same name;
        // since this runs after every frame's updates, an object put into the slot later is
        // renamed by the next LateUpdate.
        foreach (Transform child in transform) child.name = content;
    }
}
