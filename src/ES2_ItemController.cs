/*
 * Saves and loads an ItemController for ES2, in the order ItemController.Create takes its values.
 * The item's Information goes out in the middle as a whole Info and is read back at the same place
 * with Read<Info>(), before isUse.
 */
using System.ComponentModel;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class ES2_ItemController : ES2Type
{
    public ES2_ItemController() : base(typeof(ItemController)) { key = 102; }

    public override void Write(object data, ES2Writer writer)
    {
        ItemController item = (ItemController)data;
        writer.Write(item.ItemID);
        writer.Write(item.levelID);
        writer.Write(item.typeOfItem);
        writer.Write(item.Information);
        writer.Write(item.isUse);
        writer.Write(item.posList);
        writer.Write(item.typesOfWeapon);
        writer.Write(item.soldOut);
        writer.Write(item.hp);
        writer.Write(item.attack);
        writer.Write(item.armor);
    }

    public override object Read(ES2Reader reader)
    {
        // hp is read as float and the rest as int, as Write stores them.
        return ItemController.Create(reader.Read<int>(), reader.Read<int>(), reader.Read<int>(), reader.Read<Info>(),
            reader.Read<int>(), reader.Read<int>(), reader.Read<int>(), reader.Read<int>(), reader.Read<float>(),
            reader.Read<int>(), reader.Read<int>());
    }
}
