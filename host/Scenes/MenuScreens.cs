// The bag, item dialog, upgrade and gem screens of the Menu scene, and the PvP screens.
using UnityEngine;

public static partial class Scenes
{
    static void RegisterScreenPrefabs()
    {
    }
}
