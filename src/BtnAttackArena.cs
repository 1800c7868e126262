/*
 * Turns a touch on this button's own object into an attack by the arena player. It listens to
 * EasyTouch only while enabled.
 */
using UnityEngine;

public class BtnAttackArena : MonoBehaviour {
    public UIArena controller;
    void OnEnable()
    {
        EasyTouch.On_TouchDown += PVPBtnAttack;
    }

    void OnDisable()
    {
        EasyTouch.On_TouchDown -= PVPBtnAttack;
    }
    public void PVPBtnAttack(Gesture gesture)
    {

        if (gesture.pickedObject != null)
        {
            // Touches that picked any other object are ignored. The player must carry a PlayerPVP
            // component.
            if (gesture.pickedObject == this.gameObject)
            {
                controller._player.GetComponent<PlayerPVP>().OnclickAttack();
            }
        }
    }
}
