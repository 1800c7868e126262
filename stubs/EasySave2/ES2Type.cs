// Stand-in for Easy Save 2 (ES2Type, ES2Writer, ES2Reader): values written to and read from bytes with BinaryWriter; a custom class goes through its ES2Type subclass, found by reflection over the loaded assemblies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public abstract class ES2Type
{
    public int key;
    public Type type;

    protected ES2Type(Type type) { this.type = type; }

    public abstract void Write(object data, ES2Writer writer);
    public abstract object Read(ES2Reader reader);

    static readonly Dictionary<Type, ES2Type> registered = new Dictionary<Type, ES2Type>();
    static readonly HashSet<Assembly> scanned = new HashSet<Assembly>();

    /// <summary>The registered ES2Type of t; assemblies loaded since the last look are searched first.</summary>
    internal static ES2Type For(Type t)
    {
        // Easy Save 2 registers custom types through the code its type manager generates; this
        // stub instead registers every concrete ES2Type subclass with a parameterless constructor
        // found in the loaded assemblies, each assembly looked through once, a later subclass for
        // the same type replacing the earlier.
        if (!registered.ContainsKey(t))
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies().Where(a => scanned.Add(a)))
                foreach (Type k in TypesOf(a).Where(k => k.IsSubclassOf(typeof(ES2Type)) && !k.IsAbstract && k.GetConstructor(Type.EmptyTypes) != null))
                {
                    ES2Type es2Type = (ES2Type)Activator.CreateInstance(k);
                    registered[es2Type.type] = es2Type;
                }
        if (registered.TryGetValue(t, out ES2Type found)) return found;
        throw new NotSupportedException("ES2: no ES2Type is registered for " + t.FullName);
    }

    static Type[] TypesOf(Assembly a)
    {
        try { return a.GetTypes(); }
        catch (ReflectionTypeLoadException e) { return e.Types.Where(k => k != null).ToArray(); }
    }
}

public class ES2Writer
{
    readonly BinaryWriter writer;
    internal ES2Writer(Stream stream) { writer = new BinaryWriter(stream); }

    /// <summary>The bytes that one value makes, as one tag's entry holds them.</summary>
    internal static byte[] ToBytes(object data, Type t)
    {
        MemoryStream stream = new MemoryStream();
        new ES2Writer(stream).Write(data, t);
        return stream.ToArray();
    }

    public void Write<T>(T data) { Write(data, typeof(T)); }

    void Write(object data, Type t)
    {
        if (t == typeof(int)) writer.Write((int)data);
        else if (t == typeof(float)) writer.Write((float)data);
        else if (t == typeof(bool)) writer.Write((bool)data);
        else if (t == typeof(string)) writer.Write((string)data ?? "");
        else if (t == typeof(Rect)) { Rect r = (Rect)data; writer.Write(r.x); writer.Write(r.y); writer.Write(r.width); writer.Write(r.height); }
        else if (t == typeof(Vector2)) { Vector2 v = (Vector2)data; writer.Write(v.x); writer.Write(v.y); }
        else if (t == typeof(Texture2D))
        {
            Texture2D tex = (Texture2D)data;
            byte[] png = tex.EncodeToPNG();
            writer.Write(tex.width); writer.Write(tex.height); writer.Write(png.Length); writer.Write(png);
        }
        else if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
        {
            IList list = (IList)data;
            Type element = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
            writer.Write(list.Count);
            foreach (object item in list) Write(item, element);
        }
        else ES2Type.For(t).Write(data, this);
    }
}

public class ES2Reader
{
    readonly BinaryReader reader;
    internal ES2Reader(byte[] bytes) { reader = new BinaryReader(new MemoryStream(bytes)); }

    public T Read<T>() { return (T)Read(typeof(T)); }

    object Read(Type t)
    {
        if (t == typeof(int)) return reader.ReadInt32();
        if (t == typeof(float)) return reader.ReadSingle();
        if (t == typeof(bool)) return reader.ReadBoolean();
        if (t == typeof(string)) return reader.ReadString();
        if (t == typeof(Rect)) return new Rect(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
        if (t == typeof(Vector2)) return new Vector2(reader.ReadSingle(), reader.ReadSingle());
        if (t == typeof(Texture2D))
        {
            Texture2D tex = new Texture2D(reader.ReadInt32(), reader.ReadInt32());
            tex.LoadImage(reader.ReadBytes(reader.ReadInt32()));
            return tex;
        }
        if (t.IsArray)
        {
            Array array = Array.CreateInstance(t.GetElementType(), reader.ReadInt32());
            for (int i = 0; i < array.Length; i++) array.SetValue(Read(t.GetElementType()), i);
            return array;
        }
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
        {
            IList list = (IList)Activator.CreateInstance(t);
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++) list.Add(Read(t.GetGenericArguments()[0]));
            return list;
        }
        return ES2Type.For(t).Read(this);
    }
}
