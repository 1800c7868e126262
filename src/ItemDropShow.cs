/*
 * Fills a display box for an existing ItemController. Colors 3 and 4 turn on the yellow or purple
 * effect and turn the other one off. The item and glow sprites come from the type's sprite table,
 * indexed by levelID. The item's color picks the glow tint and the border and background sprites.
 */
using UnityEngine;

public class ItemDropShow : MonoBehaviour {
	public tk2dSprite spriteItem;
	public tk2dSprite spriteLight;
	public tk2dSprite spriteBorderBox;
	public tk2dSprite spriteBgBox;
	public GameObject EffPurple;
	public GameObject EffYellow;

	public void SetData(ItemController item){
		// Colors other than 3 and 4 leave both effect objects as they were, so a reused box can
		// keep the effect from a previous item.
		if (item.Information.color == 3) {
			EffYellow.SetActive(true);
			EffPurple.SetActive(false);
		} else if (item.Information.color == 4) {
			EffPurple.SetActive(true);
			EffYellow.SetActive(false);
		}
		// Type 5 uses the wing sprite table; types outside 0 to 5 leave the sprites unchanged.
		switch (item.typeOfItem) {
		case 0:
			spriteItem.SetSprite (GameManager.namespriteWeapon [item.levelID]);
			spriteLight.SetSprite (GameManager.namespriteWeapon [item.levelID]);
			break;
		case 1:
			spriteItem.SetSprite (GameManager.namespriteHead [item.levelID]);
			spriteLight.SetSprite (GameManager.namespriteHead [item.levelID]);
			break;
		case 2:
			spriteItem.SetSprite (GameManager.namespriteArmor [item.levelID]);
			spriteLight.SetSprite (GameManager.namespriteArmor [item.levelID]);
			break;
		case 3:
			spriteItem.SetSprite (GameManager.namespriteGlove [item.levelID]);
			spriteLight.SetSprite (GameManager.namespriteGlove [item.levelID]);
			break;
		case 4:
			spriteItem.SetSprite (GameManager.namespriteLeg [item.levelID]);
			spriteLight.SetSprite (GameManager.namespriteLeg [item.levelID]);
			break;
		case 5:
			spriteItem.SetSprite(GameManager.namespriteWing[item.levelID]);
			spriteLight.SetSprite(GameManager.namespriteWing[item.levelID]);
			break;
		}
		spriteLight.color = GameManager.colorLight [item.Information.color];
		spriteBorderBox.SetSprite (GameManager.nameBorderBox [item.Information.color]);
		spriteBgBox.SetSprite (GameManager.nameBgBox [item.Information.color]);
	}
}
