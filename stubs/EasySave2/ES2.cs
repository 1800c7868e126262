// Stand-in for Easy Save 2 (ES2): the local save, "file?tag=name" identifiers, several tags per file, kept in the folder that GAME_SAVE_DIR names (./save by default).
using System;
using System.Collections.Generic;
using System.IO;

public static class ES2
{
    public static void Save<T>(T data, string identifier)
    {
        string file, tag;
        Parse(identifier, out file, out tag);
        SaveEntry(file, tag ?? "", ES2Writer.ToBytes(data, typeof(T)));
    }

    public static T Load<T>(string identifier) { return new ES2Reader(Entry(identifier)).Read<T>(); }
    public static T[] LoadArray<T>(string identifier) { return new ES2Reader(Entry(identifier)).Read<T[]>(); }
    public static List<T> LoadList<T>(string identifier) { return new ES2Reader(Entry(identifier)).Read<List<T>>(); }

    /// <summary>With a tag: whether the file holds that tag; without one: whether the file exists.</summary>
    public static bool Exists(string identifier)
    {
        string file, tag;
        Parse(identifier, out file, out tag);
        return tag == null ? File.Exists(PathOf(file)) : ReadFile(file).ContainsKey(tag);
    }

    /// <summary>With a tag: removes that tag from the file; without one: deletes the file.</summary>
    public static void Delete(string identifier)
    {
        string file, tag;
        Parse(identifier, out file, out tag);
        if (tag == null) { File.Delete(PathOf(file)); return; }
        Dictionary<string, byte[]> entries = ReadFile(file);
        if (entries.Remove(tag)) WriteFile(file, entries);
    }

    /// <summary>Stores one tag's bytes in the file, beside its other tags (ES2Web.SaveToFile uses it too).</summary>
    internal static void SaveEntry(string file, string tag, byte[] bytes)
    {
        Dictionary<string, byte[]> entries = ReadFile(file);
        entries[tag] = bytes;
        WriteFile(file, entries);
    }

    static byte[] Entry(string identifier)
    {
        string file, tag;
        Parse(identifier, out file, out tag);
        byte[] bytes;
        if (!ReadFile(file).TryGetValue(tag ?? "", out bytes))
            throw new KeyNotFoundException("ES2: no tag '" + tag + "' in file '" + file + "'");
        return bytes;
    }

    static void Parse(string identifier, out string file, out string tag)
    {
        int q = identifier.IndexOf('?');
        file = q < 0 ? identifier : identifier.Substring(0, q);
        tag = null;
        if (q < 0) return;
        foreach (string part in identifier.Substring(q + 1).Split('&'))
            if (part.StartsWith("tag=")) tag = Uri.UnescapeDataString(part.Substring(4));
    }

    static string PathOf(string file)
    {
        string dir = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
        return Path.Combine(string.IsNullOrEmpty(dir) ? "save" : dir, file);
    }

    // A file is a count, then each tag with the length and bytes of its entry.
    static Dictionary<string, byte[]> ReadFile(string file)
    {
        Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>();
        string path = PathOf(file);
        if (!File.Exists(path)) return entries;
        using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
        {
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++) entries[reader.ReadString()] = reader.ReadBytes(reader.ReadInt32());
        }
        return entries;
    }

    static void WriteFile(string file, Dictionary<string, byte[]> entries)
    {
        string path = PathOf(file);
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
        using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
        {
            writer.Write(entries.Count);
            foreach (KeyValuePair<string, byte[]> entry in entries)
            {
                writer.Write(entry.Key);
                writer.Write(entry.Value.Length);
                writer.Write(entry.Value);
            }
        }
    }
}
