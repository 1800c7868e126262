// Building blocks for the scenes the host builds in code: blank placeholder objects where art is
// missing, texts, sprites, buttons and gem slots, and Fill for the fields a screen only shows or hides.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Build
{
    public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    public static GameObject Off(GameObject g) { g.SetActive(false); return g; }

    public static tk2dTextMesh Text(string name, GameObject parent, string text = "")
    {
        var t = Obj(name, parent).AddComponent<tk2dTextMesh>();
        t.text = text;
        return t;
    }

    public static tk2dSprite Sprite(string name, GameObject parent, string sprite = "")
    {
        var s = Obj(name, parent).AddComponent<tk2dSprite>();
        if (sprite.Length > 0) s.SetSprite(sprite);
        return s;
    }

    /// <summary>A tap target: a box collider and a tk2dUIItem sending method to target (with an IndexController when index is given).</summary>
    public static GameObject Button(string name, GameObject parent, GameObject target, string method, int index = -1)
    {
        var g = Obj(name, parent);
        MakeButton(g, target, method, index);
        return g;
    }

    public static GameObject MakeButton(GameObject g, GameObject target, string method, int index = -1)
    {
        if (g.GetComponent<Collider>() == null) g.AddComponent<BoxCollider>();
        var item = g.GetComponent<tk2dUIItem>() ?? g.AddComponent<tk2dUIItem>();
        item.sendMessageTarget = target;
        item.SendMessageOnClickMethodName = method;
        if (index >= 0) (g.GetComponent<IndexController>() ?? g.AddComponent<IndexController>()).index = index;
        return g;
    }

    /// <summary>A 2D box that trigger checks see (gem slots, merge boxes, drops, the platform).</summary>
    public static BoxCollider2D Box(GameObject g, float w = 1, float h = 1)
    {
        var b = g.AddComponent<BoxCollider2D>();
        b.size = new Vector2(w, h);
        return b;
    }

    /// <summary>
    /// Gives every still-empty public field of c that only stands for something shown (GameObject,
    /// tk2dTextMesh, tk2dSprite, TextMesh, and arrays of them whose length is given as "field", n) a
    /// blank child named after it.
    /// </summary>
    public static void Fill(Component c, params object[] sizes)
    {
        var lengths = new Dictionary<string, int>();
        for (int i = 0; i + 1 < sizes.Length; i += 2) lengths[(string)sizes[i]] = (int)sizes[i + 1];
        foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            var t = f.FieldType;
            if (t.IsArray && lengths.TryGetValue(f.Name, out int n))
            {
                var a = f.GetValue(c) as Array;
                if (a != null && a.Length > 0) continue;
                var made = Array.CreateInstance(t.GetElementType(), n);
                for (int i = 0; i < n; i++) made.SetValue(Part(t.GetElementType(), f.Name + i, c.gameObject), i);
                f.SetValue(c, made);
            }
            else if (!t.IsArray && f.GetValue(c) == null)
            {
                var made = Part(t, f.Name, c.gameObject);
                if (made != null) f.SetValue(c, made);
            }
        }
    }

    static object Part(Type t, string name, GameObject parent)
    {
        if (t != typeof(GameObject) && t != typeof(tk2dTextMesh) && t != typeof(tk2dSprite) && t != typeof(TextMesh)) return null;
        var g = Obj(name, parent);
        if (t == typeof(GameObject)) return g;
        return g.AddComponent(t);
    }
}
