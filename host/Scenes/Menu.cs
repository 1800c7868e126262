// The Menu scene: the main menu and shop hub.
using UnityEngine;

public static partial class Scenes
{
    static void Menu()
    {
        Build.Obj("Menu");
    }

    static void RegisterMenuPrefabs()
    {
    }
}
