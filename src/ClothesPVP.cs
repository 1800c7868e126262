using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A rival's figure on the PvP screen: SetClothesPVP draws the pieces the rival wears. clothes
/// holds the sprites of item types 1 to 5 (head, armor, gloves, legs, wings), on child objects; a
/// piece the rival doesn't wear is hidden.
/// </summary>
public class ClothesPVP : MonoBehaviour {

    public tk2dSprite[] clothes;

    public void SetClothesPVP(List<ItemController> items)
    {
        string[][] names = { GameManager.namespriteHead, GameManager.namespriteArmor, GameManager.namespriteGlove,
            GameManager.namespriteLeg, GameManager.namespriteWing };
        for (int i = 0; i < clothes.Length; i++)
        {
            clothes[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < items.Count; i++)
        {
            int type = items[i].typeOfItem;
            if (type >= 1 && type <= 5)
            {
                clothes[type - 1].gameObject.SetActive(true);
                clothes[type - 1].SetSprite(names[type - 1][items[i].levelID]);
            }
        }
    }
}
