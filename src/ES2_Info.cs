/*
 * Saves and loads an Info for the ES2 save system. Write puts out its 23 fields one after another,
 * and Read takes them back in that same order straight into Info.Create, whose parameters run
 * color, levelUpgrade, hp and so on to Increase3. The two lists must change together, or every
 * later value lands in the wrong field.
 */
using System.ComponentModel;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class ES2_Info : ES2Type
{
    /// <summary>
    /// Info gets key 101; the ItemController and InfoJewel types here use 102 and 103, so each key
    /// is distinct.
    /// </summary>
    public ES2_Info() : base(typeof(Info)) { key = 101; }

    public override void Write(object data, ES2Writer writer)
    {
        Info info = (Info)data;
        writer.Write(info.color);
        writer.Write(info.levelUpgrade);
        writer.Write(info.hp);
        writer.Write(info.attack);
        writer.Write(info.armor);
        writer.Write(info.crit);
        writer.Write(info.coinCost);
        writer.Write(info.priceSell);
        writer.Write(info.levelWear);
        writer.Write(info.priceUpgrade);
        writer.Write(info.priceBuy);
        writer.Write(info.name);
        writer.Write(info.jewel1);
        writer.Write(info.jewel2);
        writer.Write(info.jewel3);
        writer.Write(info.typejewel1);
        writer.Write(info.typejewel2);
        writer.Write(info.typejewel3);
        writer.Write(info.numberSpecial);
        writer.Write(info.percentSpecial);
        writer.Write(info.Increase1);
        writer.Write(info.Increase2);
        writer.Write(info.Increase3);
    }

    public override object Read(ES2Reader reader)
    {
        // C# evaluates arguments left to right, so each Read takes the next value; hp and crit are
        // read as float and name as string, as they are written.
        return Info.Create(reader.Read<int>(), reader.Read<int>(), reader.Read<float>(), reader.Read<int>(),
            reader.Read<int>(), reader.Read<float>(), reader.Read<int>(), reader.Read<int>(), reader.Read<int>(),
            reader.Read<int>(), reader.Read<int>(), reader.Read<string>(), reader.Read<int>(), reader.Read<int>(),
            reader.Read<int>(), reader.Read<int>(), reader.Read<int>(), reader.Read<int>(), reader.Read<int>(),
            reader.Read<int>(), reader.Read<int>(), reader.Read<int>(), reader.Read<int>());
    }
}
