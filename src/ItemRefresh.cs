/*
 * Shows one equipment entry from its type, level and color. On Start it finds the object tagged
 * Info and draws the icon, glow, box and name from GameManager tables. Clicking the entry opens
 * that Info dialog with the same three values.
 */
using UnityEngine;

public class ItemRefresh : MonoBehaviour {
	ItemController Items;
	public tk2dSprite spriteItem;
	public tk2dSprite spriteLight;
	public tk2dSprite spriteBorderBox;
	public tk2dSprite spriteBgBox;
	public tk2dTextMesh textMeshName;
	public int numbercolor;
	public int typesItem;
	public int levelItem;
	public GameObject EffTim;
	public GameObject EffVang;
	GameObject InfoItemShop;

	void Start ()
	{
		InfoItemShop = GameObject.FindGameObjectWithTag ("Info");
		SetImage ();
	}



	/// <summary>
	/// Sets the dialog to table 2, moves it to z -2 and loads this entry's details; Start must have
	/// run first so InfoItemShop is set.
	/// </summary>
	void OnclickMySeft ()
	{
		InfoItemShop.GetComponent<DialogInfomationItem>().typeofTable = 2;
		InfoItemShop.transform.position = new Vector3 (0, 0, -2);
		InfoItemShop.GetComponent<DialogInfomationItem> ().GetInfoItemShop (typesItem, levelItem,numbercolor);
	}

	/// <summary>
	/// numbercolor indexes colorLight, nameBorderBox and nameBgBox, and levelItem indexes the
	/// sprite table chosen by typesItem (0 to 5); colors 3 and 4 also switch on an effect object.
	/// </summary>
	public void SetImage ()
	{
		Items = DataController.GetInfoItemBytype (typesItem,levelItem,numbercolor);
		if (numbercolor == 3) {
			EffVang.SetActive (true);
		} else if (numbercolor == 4) {
			EffTim.SetActive (true);
		} 

		switch (typesItem) {
		case 0:
			spriteItem.SetSprite (GameManager.namespriteWeapon [levelItem]);
			spriteLight.SetSprite (GameManager.namespriteWeapon [levelItem]);
			break;
		case 1:
			spriteItem.SetSprite (GameManager.namespriteHead [levelItem]);
			spriteLight.SetSprite (GameManager.namespriteHead [levelItem]);
			break;
		case 2:
			spriteItem.SetSprite (GameManager.namespriteArmor [levelItem]);
			spriteLight.SetSprite (GameManager.namespriteArmor [levelItem]);
			break;
		case 3:
			spriteItem.SetSprite (GameManager.namespriteGlove [levelItem]);
			spriteLight.SetSprite (GameManager.namespriteGlove [levelItem]);
			break;
		case 4:
			spriteItem.SetSprite (GameManager.namespriteLeg [levelItem]);
			spriteLight.SetSprite (GameManager.namespriteLeg [levelItem]);
			break;
		case 5:
			spriteItem.SetSprite (GameManager.namespriteWing [levelItem]);
			spriteLight.SetSprite (GameManager.namespriteWing [levelItem]);
			break;
		}

		spriteLight.color = GameManager.colorLight [numbercolor];
		spriteBorderBox.SetSprite (GameManager.nameBorderBox [numbercolor]);
		spriteBgBox.SetSprite (GameManager.nameBgBox [numbercolor]);

		// The name comes from the DataController template; Commit rebuilds the text mesh before
		// its color is set.
		textMeshName.text = Items.Information.name;
		textMeshName.Commit ();
		textMeshName.color = GameManager.colorLight [numbercolor];

	}
}
