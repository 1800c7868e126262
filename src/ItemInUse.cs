/*
 * Shows one item icon, looked up by ID, and opens the shared information dialog when clicked.
 * SetInfo copies the ID, tier, type, color, upgrade level and weapon kind from
 * DataController.GetListItemByID, then draws the icon. OnclickMyseft hands ItemID to the
 * DialogInfomationItem on the Info-tagged object found in Start, so Start must have run before a
 * click.
 */
using UnityEngine;

public class ItemInUse : MonoBehaviour
{
	public int ItemID;
	public int levelID;
	public int typeOfItem;
	public int colorItem;
	private int levelUpgrade;
	public int typeOfWp;
	GameObject InfoInUse;
	private ItemController Items;
	public tk2dSprite spriteItem;
	public tk2dSprite spriteLight;
	public tk2dSprite spriteBorderBox;
	public tk2dSprite spriteBgBox;
	public tk2dSprite spriteBG_Upgrade;
	public GameObject Bg_Upgrade;
	public tk2dTextMesh textMeshLevelUpgrade;

	public GameObject EffPurple;
	public GameObject EffYellow;
	/// <summary>
	/// Sprite names for the upgrade badge, indexed by item color from 0 to 4.
	/// </summary>
	private string[] colorBg_Upgrade = new string[] {"white",
		"green",
		"blue",
		"yellow",
		"purple"};

	// Use this for initialization
	void Start ()
	{
		InfoInUse = GameObject.FindGameObjectWithTag ("Info");
	}

	public void SetInfo (int id)
	{
		Items = DataController.GetListItemByID(id);
		ItemID = Items.ItemID;
		levelID = Items.levelID;
		typeOfItem = Items.typeOfItem;
		colorItem = Items.Information.color;
		levelUpgrade = Items.Information.levelUpgrade;
		typeOfWp = Items.typesOfWeapon;
		SetImage ();
	}

	void OnclickMyseft ()
	{
		// Sets the table and click flags and moves the dialog to z = -2 at the origin before
		// GetInfo loads the item. IconItem is assigned after GetInfo.
		InfoInUse.GetComponent<DialogInfomationItem> ().typeofTable = 1;
		InfoInUse.GetComponent<DialogInfomationItem> ().typeClick = 0;
		InfoInUse.transform.position = new Vector3 (0, 0, -2);
		InfoInUse.GetComponent<DialogInfomationItem> ().GetInfo (ItemID);
		InfoInUse.GetComponent<DialogInfomationItem> ().IconItem = this.gameObject;
	}

	private void SetImage ()
	{
		// Effects are only switched on here; colors below 3 leave them as they were.
		if (colorItem == 3) {
			EffYellow.SetActive(true);
		} else if (colorItem == 4) {
			EffPurple.SetActive(true);
		}
		switch (typeOfItem) {
		case 0:
			// Weapons index a two-level table, first by tier and then by weapon kind, unlike the
			// other types.
			spriteItem.SetSprite (GameManager.nameWeapon[levelID][typeOfWp]);
			spriteLight.SetSprite (GameManager.nameWeapon[levelID][typeOfWp]);
			break;
		case 1:
			spriteItem.SetSprite (GameManager.namespriteHead[levelID]);
			spriteLight.SetSprite (GameManager.namespriteHead[levelID]);
			break;
		case 2:
			spriteItem.SetSprite (GameManager.namespriteArmor[levelID]);
			spriteLight.SetSprite (GameManager.namespriteArmor[levelID]);
			break;
		case 3:
			spriteItem.SetSprite (GameManager.namespriteGlove[levelID]);
			spriteLight.SetSprite (GameManager.namespriteGlove[levelID]);
			break;
		case 4:
			spriteItem.SetSprite (GameManager.namespriteLeg[levelID]);
			spriteLight.SetSprite (GameManager.namespriteLeg[levelID]);
			break;
		case 5:
			spriteItem.SetSprite (GameManager.namespriteWing [levelID]);
			spriteLight.SetSprite (GameManager.namespriteWing [levelID]);
			break;
		}
		spriteLight.color = GameManager.colorLight [colorItem];
		spriteBorderBox.SetSprite (GameManager.nameBorderBox [colorItem]);
		spriteBgBox.SetSprite (GameManager.nameBgBox [colorItem]);
		// The +N badge appears only when the upgrade level is above 0; at 0, Bg_Upgrade is left as
		// it was.
		if (levelUpgrade > 0) {
			Bg_Upgrade.SetActive (true);
			spriteBG_Upgrade.SetSprite (colorBg_Upgrade [colorItem]);
			textMeshLevelUpgrade.text = "+" + levelUpgrade.ToString ();
			textMeshLevelUpgrade.Commit ();
		}
	}
}
