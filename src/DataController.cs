using System.Collections.Generic;

/// <summary>
/// The bags, the item shop's stock, this fight's drops and the PvP rival, with the item and gem
/// templates.
/// </summary>
public static class DataController
{
    public static List<ItemController> ItemBags = new List<ItemController>();
    public static List<ItemController> ItemRefresh = new List<ItemController>();
    public static List<InfoJewel> JewelBags = new List<InfoJewel>();
    public static List<ItemController> ItemDropsInGamePlay = new List<ItemController>();
    public static List<InfoJewel> JewelDropsInGamePlay = new List<InfoJewel>();
    public static List<InfoPVPEnemy> EnemyPVP = new List<InfoPVPEnemy>();

    static string[] nameItemClothes = new string[]{"Shard","Vanquisher","Bull","Divine","Betrayer",
        "Thorn","Bat","Ronin","Hawk","Monster","Nightfall","Pyramid","God Slayer","Anubis","Eternity","Nazi","Vengeance"};

    static string[] nameItemWeapon = new string[]{"Wolf","Ugly and Beauty","The Oculus","Betrayal","Thunder","Storm",
        "Brutality","Nightglow","Perdition","Seism","Illusion"};

    static string[] nameJewel = new string[] { "Ruby", "Emerald", "Sapphies", "Citrine" };

    public static ItemController GetListItemByID(int id)
    {
        for (int i = 0; i < ItemBags.Count; i++)
        {
            if (ItemBags[i].ItemID == id)
            {
                return ItemBags[i];
            }
        }
        return null;
    }

    public static InfoJewel GetJewelByID(int id)
    {
        for (int i = 0; i < JewelBags.Count; i++)
        {
            if (JewelBags[i].ItemID == id)
            {
                return JewelBags[i];
            }
        }
        return null;
    }

    /// <summary>
    /// A new template each call. With p = (level + 1)^2 * (color + 1): a weapon gives 15p attack,
    /// head, armor, gloves and shoes 60p hp and 3p armor, wings 30p hp, 8p attack and 2p armor;
    /// weapons and wings crit color %. It costs 100p coins (color 4: p / 5 gems) and
    /// sells for 25p, an upgrade costs 50p, and it is worn from player level 3 * level + 1.
    /// Weapons and gloves get Fire gem slots, the rest Water.
    /// </summary>
    public static ItemController GetInfoItemBytype(int type, int level, int color)
    {
        int p = (level + 1) * (level + 1) * (color + 1);
        float hp = 0;
        int attack = 0;
        int armor = 0;
        float crit = 0;
        if (type == 0)
        {
            attack = 15 * p;
            crit = color;
        }
        else if (type == 5)
        {
            hp = 30 * p;
            attack = 8 * p;
            armor = 2 * p;
            crit = color;
        }
        else
        {
            hp = 60 * p;
            armor = 3 * p;
        }
        int priceBuy = color == 4 ? p / 5 : 100 * p;
        string name = type == 0 ? nameItemWeapon[level] : nameItemClothes[level];
        int typejewel = (int)GameManager.TypeElement.Water;
        if (type == 0 || type == 3)
        {
            typejewel = (int)GameManager.TypeElement.Fire;
        }
        Info info = Info.Create(color, 0, hp, attack, armor, crit, priceBuy, 25 * p, 3 * level + 1, 50 * p, priceBuy,
            name, 0, 0, 0, typejewel, typejewel, typejewel, 0, 0, 0, 0, 0);
        return ItemController.Create(0, level, type, info, 0, 0, 0, 0, hp, attack, armor);
    }

    /// <summary>
    /// A new level-1 gem of the type (0 Ruby, 1 Emerald, 2 Sapphies, 3 Citrine) that sells for 5.
    /// </summary>
    public static InfoJewel GetInfoJewelBytype(int type)
    {
        return InfoJewel.Create(0, type, 0, 0, 5, nameJewel[type], 0, 1);
    }
}
