using UnityEngine;

/// <summary>
/// The player figure of the bag and info screens. The bag calls ChangePlayer and ChangeWings after
/// a weapon or wings are put on or taken off. The sprites sit on child objects
/// (the weapon's light under the weapon).
/// </summary>
public class InfoPlayerController : MonoBehaviour {

    public tk2dSprite spriteWeapon;
    public tk2dSprite spriteWeaponLight;
    public tk2dSprite spriteWings;

    /// <summary>
    /// idWeapon 0 is no weapon; otherwise it is the weapon's level + 1, with its kind in typeWeapon.
    /// </summary>
    public void ChangePlayer()
    {
        spriteWeapon.gameObject.SetActive(GameManager.idWeapon != 0);
        if (GameManager.idWeapon != 0)
        {
            string sprite = GameManager.nameWeapon[GameManager.idWeapon - 1][GameManager.typeWeapon];
            spriteWeapon.SetSprite(sprite);
            spriteWeaponLight.SetSprite(sprite);
            spriteWeaponLight.color = GameManager.colorLight[GameManager.colorWeapon];
        }
    }

    /// <summary>
    /// wear[5] is the worn wings' level, -1 when none.
    /// </summary>
    public void ChangeWings()
    {
        spriteWings.gameObject.SetActive(GameManager.wear[5] != -1);
        if (GameManager.wear[5] != -1)
        {
            spriteWings.SetSprite(GameManager.namespriteWing[GameManager.wear[5]]);
        }
    }
}
