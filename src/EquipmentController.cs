using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The weapon of a rival's figure on the PvP screen (the figure itself is picked by the weapon's
/// level): ChangeWeaponPVP draws the rival's weapon of its kind and colour.
/// </summary>
public class EquipmentController : MonoBehaviour {

    public tk2dSprite spriteWeapon;
    public tk2dSprite spriteWeaponLight;

    public void ChangeWeaponPVP(List<ItemController> items)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].typeOfItem == 0)
            {
                string sprite = GameManager.nameWeapon[items[i].levelID][items[i].typesOfWeapon];
                spriteWeapon.SetSprite(sprite);
                spriteWeaponLight.SetSprite(sprite);
                spriteWeaponLight.color = GameManager.colorLight[items[i].Information.color];
                break;
            }
        }
    }
}
