/*
 * Forwards any EasyTouch touch-down on this button to the player's attack handler, subscribing
 * only while the button is enabled.
 */
using UnityEngine;

public class BtnAttackController : MonoBehaviour {
    public GameObject Player;
    void OnEnable()
    {
        EasyTouch.On_TouchDown += BtnAttack;
    }
    void OnDisable()
    {
        EasyTouch.On_TouchDown -= BtnAttack;
    }
    void BtnAttack(Gesture gesture)
    {
        // Touches on other objects or on empty space are ignored.
        if (gesture.pickedObject != null && gesture.pickedObject == this.gameObject)
        {
            Player.GetComponent<PlayerController>().OnclickAttack();
        }
    }
}
