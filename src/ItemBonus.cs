/*
 * Shows a dropped bonus item with its icon, colored frame and name, and adds a new item with
 * rolled stats to the player's bag. Start runs SetImage and then AddItemToList, so numbercolor,
 * typesItemDrop and levelItem must be set before this component starts. AddItemToList takes a
 * template from DataController for the type, level and color. It rolls a special bonus and three
 * jewel element slots into the template's Information, copies that into a new Info, wraps it in an
 * ItemController and appends it to DataController.ItemBags.
 */
using UnityEngine;

public class ItemBonus : MonoBehaviour {

	ItemController Items;

	public tk2dSprite spriteItem;
	public tk2dSprite spriteLight;
	public tk2dSprite spriteBorderBox;
	public tk2dSprite spriteBgBox;
	public tk2dTextMesh textMeshName;
	/// <summary>
	/// Names for non-weapon items, indexed by levelItem, so those levels must be 0 to 16.
	/// </summary>
	string[] nameItemClothes = new string[]{"Shard","Vanquisher","Bull","Divine","Betrayer",
		"Thorn","Bat","Ronin","Hawk","Monster","Nightfall","Pyramid","God Slayer","Anubis","Eternity","Nazi","Vengeance"};

	/// <summary>
	/// Names for weapons, indexed by levelItem, so weapon levels must be 0 to 10.
	/// </summary>
	string[] nameItemWeapon = new string[]{"Wolf","Ugly and Beauty","The Oculus","Betrayal","Thunder","Storm",
		"Brutality","Nightglow","Perdition","Seism","Illusion"};

	ItemController itemGet;

	public int numbercolor;
	public int typesItemDrop;
	public int levelItem;
	int countItem;

	public GameObject EffTim;
	public GameObject EffVang;

	void Start () {
		SetImage ();
		AddItemToList ();
	}

	/// <summary>
	/// numbercolor 3 switches on EffVang and numbercolor 4 switches on EffTim; other colors show
	/// neither.
	/// </summary>
	public void SetImage(){
		if(numbercolor == 3) {
			EffVang.SetActive(true);
		} else if(numbercolor == 4) {
			EffTim.SetActive(true);
		}

		// Unlike the other types, weapons here take their icon from a table indexed by level only.
		// A typesItemDrop outside 0 to 5 leaves the sprites unchanged.
		switch (typesItemDrop) {
		case 0:
			spriteItem.SetSprite(GameManager.namespriteWeapon[levelItem]);
			spriteLight.SetSprite(GameManager.namespriteWeapon[levelItem]);
			break;
		case 1:
			spriteItem.SetSprite(GameManager.namespriteHead[levelItem]);
			spriteLight.SetSprite(GameManager.namespriteHead[levelItem]);
			break;
		case 2:
			spriteItem.SetSprite(GameManager.namespriteArmor[levelItem]);
			spriteLight.SetSprite(GameManager.namespriteArmor[levelItem]);
			break;
		case 3:
			spriteItem.SetSprite(GameManager.namespriteGlove[levelItem]);
			spriteLight.SetSprite(GameManager.namespriteGlove[levelItem]);
			break;
		case 4:
			spriteItem.SetSprite(GameManager.namespriteLeg[levelItem]);
			spriteLight.SetSprite(GameManager.namespriteLeg[levelItem]);
			break;
		case 5:
			spriteItem.SetSprite(GameManager.namespriteWing[levelItem]);
			spriteLight.SetSprite(GameManager.namespriteWing[levelItem]);
			break;
		}
		spriteLight.color = GameManager.colorLight [numbercolor];
		spriteBorderBox.SetSprite(GameManager.nameBorderBox[numbercolor]);
		spriteBgBox.SetSprite(GameManager.nameBgBox[numbercolor]);

		// The name text uses the same tint as the glow, and its name table is chosen by whether
		// the item is a weapon.
		textMeshName.color = GameManager.colorLight [numbercolor];
		if (typesItemDrop == 0) {
			textMeshName.text = nameItemWeapon[levelItem];
			textMeshName.Commit ();
		} else {
			textMeshName.text = nameItemClothes[levelItem];
			textMeshName.Commit ();
		}
	}

	/// <summary>
	/// Kept as a field, but every numberSpecial value that can be rolled has a case below, so each
	/// call overwrites it.
	/// </summary>
	int randomPercent;
	public void AddItemToList () {
		// Incremented before use, so the new item's id (the first argument to
		// ItemController.Create) is the updated count.
		GameManager.CountList += 1;

		// Integer Random.Range excludes the upper bound, so each of these is 0 or 1 and picks one
		// of two elements for its jewel slot.
		int typejewel1 = Random.Range (0, 2);
		int typejewel2 = Random.Range (0, 2);
		int typejewel3 = Random.Range (0, 2);
		itemGet = DataController.GetInfoItemBytype (typesItemDrop, levelItem, numbercolor);

		int numberSpecial;
		// Weapons roll a special kind from 0 to 7 and other types from 0 to 6, so kind 7 only
		// appears on weapons.
		if (typesItemDrop == 0) {
			numberSpecial = Random.Range (0, 8);
		} else {
			numberSpecial = Random.Range (0, 7);
		}
		itemGet.Information.numberSpecial = numberSpecial;
		// Each kind has its own percent range with the upper bound excluded; for example, kind 4
		// gives 20 to 25 and kind 7 gives 1 to 4.
		switch (numberSpecial) {
		case 0:
			randomPercent = Random.Range (3, 9);
			break;
		case 1:
			randomPercent = Random.Range (5, 11);
			break;
		case 2:
			randomPercent = Random.Range (2, 7);
			break;
		case 3:
			randomPercent = Random.Range (5, 11);
			break;
		case 4:
			randomPercent = Random.Range (20, 26);
			break;
		case 5:
			randomPercent = Random.Range (10, 16);
			break;
		case 6:
			randomPercent = Random.Range (10, 21);
			break;
		case 7:
			randomPercent = Random.Range (1, 5);
			break;
		}
		itemGet.Information.percentSpecial = randomPercent;

		// Types 0 and 3 get Fire or Earth jewels, and types 1, 2 and 4 get Water or Thunder. For
		// type 5, the jewel types come unchanged from the template.
		switch (typesItemDrop) {
		case 0:
			if (typejewel1 == 0) {
				itemGet.Information.typejewel1 = (int)GameManager.TypeElement.Fire;
			} else {
				itemGet.Information.typejewel1 = (int)GameManager.TypeElement.Earth;
			}
			if (typejewel2 == 0) {
				itemGet.Information.typejewel2 = (int)GameManager.TypeElement.Fire;
			} else {
				itemGet.Information.typejewel2 = (int)GameManager.TypeElement.Earth;
			}
			if (typejewel3 == 0) {
				itemGet.Information.typejewel3 = (int)GameManager.TypeElement.Fire;
			} else {
				itemGet.Information.typejewel3 = (int)GameManager.TypeElement.Earth;
			}
			break;
		case 1:
			if (typejewel1 == 0) {
				itemGet.Information.typejewel1 = (int)GameManager.TypeElement.Water;
			} else {
				itemGet.Information.typejewel1 = (int)GameManager.TypeElement.Thunder;
			}
			if (typejewel2 == 0) {
				itemGet.Information.typejewel2 = (int)GameManager.TypeElement.Water;
			} else {
				itemGet.Information.typejewel2 = (int)GameManager.TypeElement.Thunder;
			}
			if (typejewel3 == 0) {
				itemGet.Information.typejewel3 = (int)GameManager.TypeElement.Water;
			} else {
				itemGet.Information.typejewel3 = (int)GameManager.TypeElement.Thunder;
			}
			break;
		case 2:
			if (typejewel1 == 0) {
				itemGet.Information.typejewel1 = (int)GameManager.TypeElement.Water;
			} else {
				itemGet.Information.typejewel1 = (int)GameManager.TypeElement.Thunder;
			}
			if (typejewel2 == 0) {
				itemGet.Information.typejewel2 = (int)GameManager.TypeElement.Water;
			} else {
				itemGet.Information.typejewel2 = (int)GameManager.TypeElement.Thunder;
			}
			if (typejewel3 == 0) {
				itemGet.Information.typejewel3 = (int)GameManager.TypeElement.Water;
			} else {
				itemGet.Information.typejewel3 = (int)GameManager.TypeElement.Thunder;
			}
			break;
		case 3:
			if (typejewel1 == 0) {
				itemGet.Information.typejewel1 = (int)GameManager.TypeElement.Fire;
			} else {
				itemGet.Information.typejewel1 = (int)GameManager.TypeElement.Earth;
			}
			if (typejewel2 == 0) {
				itemGet.Information.typejewel2 = (int)GameManager.TypeElement.Fire;
			} else {
				itemGet.Information.typejewel2 = (int)GameManager.TypeElement.Earth;
			}
			if (typejewel3 == 0) {
				itemGet.Information.typejewel3 = (int)GameManager.TypeElement.Fire;
			} else {
				itemGet.Information.typejewel3 = (int)GameManager.TypeElement.Earth;
			}
			break;
		case 4:
			if (typejewel1 == 0) {
				itemGet.Information.typejewel1 = (int)GameManager.TypeElement.Water;
			} else {
				itemGet.Information.typejewel1 = (int)GameManager.TypeElement.Thunder;
			}
			if (typejewel2 == 0) {
				itemGet.Information.typejewel2 = (int)GameManager.TypeElement.Water;
			} else {
				itemGet.Information.typejewel2 = (int)GameManager.TypeElement.Thunder;
			}
			if (typejewel3 == 0) {
				itemGet.Information.typejewel3 = (int)GameManager.TypeElement.Water;
			} else {
				itemGet.Information.typejewel3 = (int)GameManager.TypeElement.Thunder;
			}
			break;
		}

		// Built after the rolls, so the new Info carries the rolled special and jewel types
		// together with the template's other stats.
		Info thisInfo = Info.Create (itemGet.Information.color,
			itemGet.Information.levelUpgrade,
			itemGet.Information.hp,
			itemGet.Information.attack,
			itemGet.Information.armor,
			itemGet.Information.crit,
			itemGet.Information.coinCost,
			itemGet.Information.priceSell,
			itemGet.Information.levelWear,
			itemGet.Information.priceUpgrade,
			itemGet.Information.priceBuy,
			itemGet.Information.name,
			itemGet.Information.jewel1,
			itemGet.Information.jewel2,
			itemGet.Information.jewel3,
			itemGet.Information.typejewel1,
			itemGet.Information.typejewel2,
			itemGet.Information.typejewel3,
			itemGet.Information.numberSpecial,
			itemGet.Information.percentSpecial,
			itemGet.Information.Increase1,
			itemGet.Information.Increase2,
			itemGet.Information.Increase3);

		// The sixth argument is the bag's current count, which is the index the item takes after
		// the Add below; for example, with 4 items already in the bag it gets 4.
		ItemController listItem = ItemController.Create (GameManager.CountList,
			levelItem,
			typesItemDrop,
			thisInfo,
			0,
			DataController.ItemBags.Count,
			0,
			0,
			itemGet.Information.hp,
			itemGet.Information.attack,
			itemGet.Information.armor);
		DataController.ItemBags.Add (listItem);
	}
}
