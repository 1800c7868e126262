/// <summary>
/// The stats, prices and gem slots of one item.
/// </summary>
public class Info
{
    public int color;
    public int levelUpgrade;
    /// <summary>
    /// hp and crit are floats, while the other stats and all prices are ints.
    /// </summary>
    public float hp;
    public int attack;
    public int armor;
    public float crit;
    public int coinCost;
    public int priceSell;
    public int levelWear;
    public int priceUpgrade;
    public int priceBuy;
    public string name;
    public int jewel1, jewel2, jewel3;
    public int typejewel1, typejewel2, typejewel3;
    public int numberSpecial;
    public int percentSpecial;
    public int Increase1, Increase2, Increase3;

    /// <summary>
    /// Copies each argument into the field of the same name, in parameter order. Many neighbouring
    /// parameters are ints, so arguments passed in the wrong order still compile and silently swap
    /// stats, prices or gem values.
    /// </summary>
    public static Info Create(int color, int levelUpgrade, float hp, int attack, int armor, float crit, int coinCost,
        int priceSell, int levelWear, int priceUpgrade, int priceBuy, string name, int jewel1, int jewel2, int jewel3,
        int typejewel1, int typejewel2, int typejewel3, int numberSpecial, int percentSpecial,
        int Increase1, int Increase2, int Increase3)
    {
        // A new Info is built on each call, so the returned object shares no state with earlier
        // ones.
        Info info = new Info();
        info.color = color;
        info.levelUpgrade = levelUpgrade;
        info.hp = hp;
        info.attack = attack;
        info.armor = armor;
        info.crit = crit;
        info.coinCost = coinCost;
        info.priceSell = priceSell;
        info.levelWear = levelWear;
        info.priceUpgrade = priceUpgrade;
        info.priceBuy = priceBuy;
        info.name = name;
        info.jewel1 = jewel1;
        info.jewel2 = jewel2;
        info.jewel3 = jewel3;
        info.typejewel1 = typejewel1;
        info.typejewel2 = typejewel2;
        info.typejewel3 = typejewel3;
        info.numberSpecial = numberSpecial;
        info.percentSpecial = percentSpecial;
        info.Increase1 = Increase1;
        info.Increase2 = Increase2;
        info.Increase3 = Increase3;
        return info;
    }
}
