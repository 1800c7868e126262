/*
 * Shows the first-level sprite for typeOfItem when it starts.
 */
using UnityEngine;

public class JewelDropShow : MonoBehaviour {

    public tk2dSprite spriteJewel;
    public int typeOfItem;

    // Use this for initialization
    void Start () {
        spriteJewel.SetSprite(GameManager.nameJewel[typeOfItem][0]);
    }
}
