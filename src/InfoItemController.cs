/*
 * Shows one inventory slot and opens the item information dialog when the slot is clicked. SetData
 * looks the item up by id, copies its fields and calls SetImage to pick the icon, glow, frame and
 * optional "+N" badge. OnclickItem uses the objects tagged "Info" and "Shop" that Start finds, so
 * a click must come after Start has run.
 */
using UnityEngine;

public class InfoItemController : MonoBehaviour {

	public int ItemID;
	public int levelID;
	public int typeOfItem;
	public int PosInList;
	public int colorItem;
	int levelUpgrade;
	int typeOfWp;
	GameObject Info;
	ItemController Items;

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
	/// Indexed by colorItem in SetImage, so the upgrade badge only has backgrounds for colorItem 0
	/// to 4.
	/// </summary>
	string[] colorBg_Upgrade = new string[] {"white", "green", "blue", "yellow", "purple"};

	GameObject ShopCon;

	void Start () {
		Info = GameObject.FindGameObjectWithTag("Info");
		ShopCon = GameObject.FindGameObjectWithTag ("Shop");
	}

	/// <summary>
	/// Fills the dialog with this item's details, this slot and its list position, and moves it to
	/// (0, 0, -2). At the tutorial step where Tutorial is 1 and TutorialNoSave is 2, it also
	/// advances the shop tutorial.
	/// </summary>
	public void OnclickItem () { 
		AudioController.Instance.SoundbuttonAll ();
		Info.GetComponent<DialogInfomationItem> ().typeofTable = 0;
		Info.GetComponent<DialogInfomationItem> ().typeClick = 1;
		Info.transform.position = new Vector3 (0, 0, -2);
		Info.GetComponent<DialogInfomationItem> ().GetInfo (ItemID);
		Info.GetComponent<DialogInfomationItem> ().IconItem = gameObject;
		Info.GetComponent<DialogInfomationItem> ().numberinList = PosInList;
		if(GameManager.Tutorial == 1 & GameManager.TutorialNoSave == 2) {
			ShopCon.GetComponent<ShopController>().Movetutorial(0);
		}
	}

	public void SetData(int id){
		Items = DataController.GetListItemByID (id);
		ItemID = Items.ItemID;
		levelID = Items.levelID;
		typeOfItem = Items.typeOfItem;
		colorItem = Items.Information.color;
		PosInList = Items.posList;
		levelUpgrade = Items.Information.levelUpgrade;
		typeOfWp = Items.typesOfWeapon;
		SetImage ();
	}

	public void SetImage(){
		if(colorItem == 3) {
			EffYellow.SetActive(true);
		} else if(colorItem == 4) {
			EffPurple.SetActive(true);
		}
		// Weapons are looked up by level and weapon type, the other types by level alone. A
		// typeOfItem outside 0 to 5 leaves both sprites as they were.
		switch (typeOfItem) {
		case 0:
			spriteItem.SetSprite(GameManager.nameWeapon[levelID][typeOfWp]);
			spriteLight.SetSprite(GameManager.nameWeapon[levelID][typeOfWp]);
			break;
		case 1:
			spriteItem.SetSprite(GameManager.namespriteHead[levelID]);
			spriteLight.SetSprite(GameManager.namespriteHead[levelID]);
			break;
		case 2:
			spriteItem.SetSprite(GameManager.namespriteArmor[levelID]);
			spriteLight.SetSprite(GameManager.namespriteArmor[levelID]);
			break;
		case 3:
			spriteItem.SetSprite(GameManager.namespriteGlove[levelID]);
			spriteLight.SetSprite(GameManager.namespriteGlove[levelID]);
			break;
		case 4:
			spriteItem.SetSprite(GameManager.namespriteLeg[levelID]);
			spriteLight.SetSprite(GameManager.namespriteLeg[levelID]);
			break;
		case 5:
			spriteItem.SetSprite(GameManager.namespriteWing[levelID]);
			spriteLight.SetSprite(GameManager.namespriteWing[levelID]);
			break;
		}
		spriteLight.color = GameManager.colorLight [colorItem];
		spriteBorderBox.SetSprite(GameManager.nameBorderBox[colorItem]);
		spriteBgBox.SetSprite(GameManager.nameBgBox[colorItem]);
		// The badge is only shown for upgraded items; for example, levelUpgrade 3 gives "+3".
		// Commit makes the text mesh apply the new text.
		if (levelUpgrade > 0) {
			Bg_Upgrade.SetActive(true);
			spriteBG_Upgrade.SetSprite (colorBg_Upgrade [colorItem]);
			textMeshLevelUpgrade.text = "+" + levelUpgrade.ToString ();
			textMeshLevelUpgrade.Commit ();
		}
	}
}
