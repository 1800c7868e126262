// The scenes and prefabs the code names, built in code where Unity would load them from its files.
// Each scene file holds one part: Menu.cs the menu and shop hub, MenuScreens.cs the bag, upgrade and
// PvP screens, Fight.cs the loading scenes, the boss fight and the arena.
using UnityEngine;

public static partial class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("Menu", Menu);
        RegisterMenuPrefabs();
        RegisterScreenPrefabs();
        RegisterFightScenes();
    }

    /// <summary>A registered prefab, as Resources.Load gives it.</summary>
    public static GameObject Prefab(string path) { return (GameObject)Resources.Load(path); }
}
