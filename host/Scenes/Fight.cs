// The loading scenes, the boss fight, the arena and the PvP battle.
using UnityEngine;

public static partial class Scenes
{
    static void RegisterFightScenes()
    {
    }
}
