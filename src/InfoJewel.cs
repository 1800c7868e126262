/// <summary>
/// One gem in the bag. isUse is 0 in the bag, 1 set into an item and 2 in a merge box.
/// </summary>
public class InfoJewel
{
    public int ItemID;
    public int typeOfItem;
    public int isUse;
    public int increase;
    public int priceSell;
    public string nameJewel;
    public int posInList;
    public int leveJewel;

    public static InfoJewel Create(int ItemID, int typeOfItem, int isUse, int increase, int priceSell, string nameJewel,
        int posInList, int leveJewel)
    {
        InfoJewel jewel = new InfoJewel();
        jewel.ItemID = ItemID;
        jewel.typeOfItem = typeOfItem;
        jewel.isUse = isUse;
        jewel.increase = increase;
        jewel.priceSell = priceSell;
        jewel.nameJewel = nameJewel;
        jewel.posInList = posInList;
        jewel.leveJewel = leveJewel;
        return jewel;
    }
}
