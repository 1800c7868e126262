/*
 * Saves and loads an InfoJewel for ES2. The eight fields come back in the order Write put them
 * out, which is also InfoJewel.Create's parameter order; nameJewel is the only string.
 */
using System.ComponentModel;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class ES2_InfoJewel : ES2Type
{
    public ES2_InfoJewel() : base(typeof(InfoJewel)) { key = 103; }

    public override void Write(object data, ES2Writer writer)
    {
        InfoJewel jewel = (InfoJewel)data;
        writer.Write(jewel.ItemID);
        writer.Write(jewel.typeOfItem);
        writer.Write(jewel.isUse);
        writer.Write(jewel.increase);
        writer.Write(jewel.priceSell);
        writer.Write(jewel.nameJewel);
        writer.Write(jewel.posInList);
        writer.Write(jewel.leveJewel);
    }

    public override object Read(ES2Reader reader)
    {
        // Left-to-right argument evaluation keeps these reads in step with Write.
        return InfoJewel.Create(reader.Read<int>(), reader.Read<int>(), reader.Read<int>(), reader.Read<int>(),
            reader.Read<int>(), reader.Read<string>(), reader.Read<int>(), reader.Read<int>());
    }
}
