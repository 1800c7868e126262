/// <summary>
/// One item in the bag or the shop. isUse is 0 in the bag and 1 when worn; hp, attack and armor
/// are the item's base stats.
/// </summary>
public class ItemController
{
    public int ItemID;
    public int levelID;
    public int typeOfItem;
    public Info Information;
    public int isUse;
    public int posList;
    public int typesOfWeapon;
    public int soldOut;
    public float hp;
    public int attack;
    public int armor;

    public static ItemController Create(int id, int levelID, int type, Info info, int isUse, int posList,
        int typesOfWeapon, int soldOut, float hp, int attack, int armor)
    {
        ItemController item = new ItemController();
        item.ItemID = id;
        item.levelID = levelID;
        item.typeOfItem = type;
        item.Information = info;
        item.isUse = isUse;
        item.posList = posList;
        item.typesOfWeapon = typesOfWeapon;
        item.soldOut = soldOut;
        item.hp = hp;
        item.attack = attack;
        item.armor = armor;
        return item;
    }
}
