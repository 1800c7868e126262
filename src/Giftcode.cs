/*
 * Redeems typed gift codes: on accept, the entered text is lowercased and matched against
 * GameManager.codeGame, and the matching index drives everything that follows.
 * GameManager.BonusGiftcode holds one slot per code, where -1 means the code can still be used; a
 * successful redeem raises it, so a second attempt is refused. The bag counts taken by TinhItem
 * and TinhJewels when the panel is enabled gate the codes that add equipment or jewels.
 * ReceiveBonus then grants coins, gems, items, jewels, a pet, VIP, a player level or a stage.
 * AddItemToList builds an equipment entry with random jewel slot types and a random special bonus
 * and appends it to DataController.ItemBags.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

public class Giftcode : MonoBehaviour {

	public GameObject Board;
	public tk2dTextMesh texhMeshCode;
	public tk2dUITextInput textIP;
	public GameObject Notifice;
	public GameObject systemBonusGiftCode;

	/// <summary>
	/// Index of the matched entry in GameManager.codeGame; ReceiveBonus reads it to pick the
	/// reward, so it must be set before that call.
	/// </summary>
	int indexCode ;
	ItemController itemGet;
	/// <summary>
	/// Number of bag items whose isUse is 0, refreshed by TinhItem; compared against 40 or 35
	/// before item codes are granted.
	/// </summary>
	int countItem;
	/// <summary>
	/// Special-bonus percent drawn in AddItemToList; it is a field, so it keeps its last value
	/// between calls.
	/// </summary>
	int randomPercent;
	/// <summary>
	/// Number of jewels whose isUse is 0, set by TinhJewels in OnEnable; code 4 needs it at 22 or
	/// less and the VIP code at 26 or less.
	/// </summary>
	int counJewel;
	InfoJewel Jewels;

	/// <summary>
	/// Increase value drawn for each jewel in AddJewelsToList before it is passed to
	/// InfoJewel.Create.
	/// </summary>
	int randomIncrease;

	public SystemPet _systemPet;

	void OnEnable(){
		// Grows the board from its closed scale to full size over 0.75 seconds, then counts the
		// current bag items and jewels for the capacity checks in OnclickAccept.
		Board.transform.DOScale(1f, 0.75f).SetEase(Ease.OutBack);
		TinhItem ();
		TinhJewels ();
	}

	void OnclickClose(){
		// Shrinks the board back to 0.1 so the OutBack tween in OnEnable plays again the next time
		// the panel opens.
		Board.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
		this.gameObject.SetActive (false);
	}
	void OnclickAccept(){
		bool check = false;
		indexCode = 0;
		// Empty input skips matching entirely and shows a notice of type 5 instead.
		if (texhMeshCode.text != string.Empty) {
			for (int i = 0; i < GameManager.codeGame.Length; i++) {
				// Only the entered text is lowercased, so a stored code matches only if it is
				// itself lower case; the first matching index wins.
				if (texhMeshCode.text.ToLower() == GameManager.codeGame [i]) {
					check = true;
					indexCode = i;
					break;
				}
			}
			if (check) {
				// -1 marks a code not yet used; after the += 1 in a granted branch it becomes 0,
				// so entering the same code again falls to the type 3 notice.
				if (GameManager.BonusGiftcode [indexCode] == -1) {

					// Codes 0, 1, 9 and 10 give coins or gems and are granted with no capacity
					// check; each granted branch spawns systemBonusGiftCode tagged with the code
					// index before ReceiveBonus.
					if (indexCode < 2 || (indexCode > 8 && indexCode < 11)) {
						GameObject BonusGiftcodeController = Instantiate (systemBonusGiftCode, Vector2.zero, Quaternion.identity);
						BonusGiftcodeController.GetComponent<BonusGiftCode> ().typeOfBonus = indexCode;
						GameManager.BonusGiftcode [indexCode] += 1;
						ReceiveBonus ();
					} else if ((indexCode >= 2 && indexCode < 4) || (indexCode == 5) || (indexCode == 6) || (indexCode == 7) || (indexCode >= 15 && indexCode < 20)) {
						if (countItem < 40) {
							GameObject BonusGiftcodeController = Instantiate (systemBonusGiftCode, Vector2.zero, Quaternion.identity);
							BonusGiftcodeController.GetComponent<BonusGiftCode> ().typeOfBonus = indexCode;
							GameManager.BonusGiftcode [indexCode] += 1;
							ReceiveBonus ();
						} else {
							Instantiate (Notifice, new Vector3 (0, 0.75f, -2f), Quaternion.identity);
						}
					} else if (indexCode == 8) {
						GameObject BonusGiftcodeController = Instantiate (systemBonusGiftCode, Vector2.zero, Quaternion.identity);
						BonusGiftcodeController.GetComponent<BonusGiftCode> ().typeOfBonus = indexCode;
						GameManager.BonusGiftcode [indexCode] += 1;
						ReceiveBonus ();
					} else if (indexCode == 4) {
						// Code 4 adds eight jewels (two rounds of four) and is allowed while
						// unused jewels number 22 or fewer.
						if (counJewel <= 22) {
							GameObject BonusGiftcodeController = Instantiate (systemBonusGiftCode, Vector2.zero, Quaternion.identity);
							BonusGiftcodeController.GetComponent<BonusGiftCode> ().typeOfBonus = indexCode;
							GameManager.BonusGiftcode [indexCode] += 1;
							ReceiveBonus ();
						} else {
							Instantiate (Notifice, new Vector3 (0, 0.75f, -2f), Quaternion.identity);
						}
					} else if (indexCode == 20) {
						GameObject BonusGiftcodeController = Instantiate (systemBonusGiftCode, Vector2.zero, Quaternion.identity);
						BonusGiftcodeController.GetComponent<BonusGiftCode> ().typeOfBonus = indexCode;
						GameManager.BonusGiftcode [indexCode] += 1;
						ReceiveBonus ();
					} else if (indexCode >= 21 && indexCode < 29) {
						// Codes 21 to 28 each add five items, one of type 0 and one of each type 1
						// to 4, so this limit is tighter: fewer than 35 unused items.
						if (countItem < 35) {
							GameObject BonusGiftcodeController = Instantiate (systemBonusGiftCode, Vector2.zero, Quaternion.identity);
							BonusGiftcodeController.GetComponent<BonusGiftCode> ().typeOfBonus = indexCode;
							GameManager.BonusGiftcode [indexCode] += 1;
							ReceiveBonus ();
						} else {
							Instantiate (Notifice, new Vector3 (0, 0.75f, -2f), Quaternion.identity);
						}
					} else {
						// Codes 11 to 14 and any index of 29 or above are granted directly,
						// without spawning systemBonusGiftCode or checking bag space.
						GameManager.BonusGiftcode [indexCode] += 1;
						ReceiveBonus ();
					}
				} else {
					GameObject newNoti = Instantiate (Notifice, new Vector3 (0, 0.75f, -2f), Quaternion.identity);
					newNoti.GetComponent<NotificeController> ().type = 3;
				}

			} else {
				GameObject newNoti = Instantiate (Notifice, new Vector3 (0, 0.75f, -2f), Quaternion.identity);
				newNoti.GetComponent<NotificeController> ().type = 4;
			}
			// Input and text mesh are cleared after every lookup of non-empty text, matched or
			// not; Commit redraws the tk2d mesh with the empty text.
			textIP.Text = string.Empty;
			texhMeshCode.text = string.Empty;
			texhMeshCode.Commit ();
		} else {
			GameObject newNoti = Instantiate (Notifice, new Vector3 (0, 0.75f, -2f), Quaternion.identity);
			newNoti.GetComponent<NotificeController> ().type = 5;
		}

	}
	void Onclickfanpage () {

		// Level time is read before and after the first OpenURL call; when the two readings are at
		// most one second apart, the web page is opened as well.
		float time_start = Time.timeSinceLevelLoad;


		Application.OpenURL("fb://profile/000000000000000");

		float time_end = Time.timeSinceLevelLoad;

		if(time_end - time_start <= 1.0f){
			Application.OpenURL("https://fanpage.example/ExampleGamePage/");
		}
       
	}
	/// <summary>
	/// Applies the reward for indexCode to GameManager and the bags; item cases call TinhItem
	/// afterwards so countItem reflects the new bag contents.
	/// </summary>
	void ReceiveBonus(){

		switch (indexCode) {
		case 0:
			GameManager.totalCoin += 50000;
			break;
		case 1:
			GameManager.totalGem += 100;
			break;
		case 2:
			AddItemToList (0, 2, 4);
			TinhItem ();
			break;
		case 3:
			AddItemToList (5, 0, 4);
			TinhItem ();
			break;
		case 4:
			AddJewelsToList (2);
			break;
		case 5:
			AddItemToList (0, 9, 4);
			TinhItem ();
			break;
		case 6:
			AddItemToList (0, 8, 4);
			TinhItem ();
			break;
		case 7:
			AddItemToList (5, 3, 4);
			TinhItem ();
			break;
		case 8:
			// The pet is bought only while levelPets[2] is 0 or below.
			if (GameManager.levelPets [2] <= 0)
				_systemPet.BuySuccessPet2 ();
			break;
		case 9:
			GameManager.totalGem += 500;
			break;
		case 10:
			GameManager.totalCoin += 200000;
			break;
		case 11:
			GameManager.totalGem += 1000;
			break;
		case 12:
			GameManager.totalGem += 2000;
			break;
		case 13:
			GameManager.totalGem += 4000;
			break;
		case 14:
			GameManager.totalCoin += 800000;
			break;
		case 15:
			AddItemToList (0, 3, 4);
			TinhItem ();
			break;
		case 16:
			AddItemToList (0, 5, 4);
			TinhItem ();
			break;
		case 17:
			AddItemToList (0, 7, 4);
			TinhItem ();
			break;
		case 18:
			AddItemToList (5, 4, 4);
			TinhItem ();
			break;
		case 19:
			AddItemToList (5, 5, 4);
			TinhItem ();
			break;
		case 20:
			// The VIP reward is given only while key_VIP is 0 and sets it to 1; the jewels and the
			// type 5 item are each skipped when their bag is near full, while the coins and gems
			// are always added.
			if ((int)GameManager.key_VIP == 0) {
				GameManager.key_VIP = 1;
				if(counJewel <= 26)
					AddJewelsToList (1);
				if(countItem < 40)
					AddItemToList (5, 1, 4);
				GameManager.totalCoin += 50000;
				GameManager.totalGem += 100;
				TinhItem ();
			}
			break;
		case 21:
			AddItemToList (0, 2, 4);
			// Types 1 to 4 at level 3 join the type 0 item above, five items in all; cases 22 to
			// 28 follow the same pattern with higher levels.
			for (int i = 1; i < 5; i++) {
				AddItemToList (i, 3, 4);
			}
			TinhItem ();
			break;
		case 22:
			AddItemToList (0, 3, 4);
			for (int i = 1; i < 5; i++) {
				AddItemToList (i, 8, 4);
			}
			TinhItem ();
			break;
		case 23:
			AddItemToList (0, 4, 4);
			for (int i = 1; i < 5; i++) {
				AddItemToList (i, 9, 4);
			}
			TinhItem ();
			break;
		case 24:
			AddItemToList (0, 5, 4);
			for (int i = 1; i < 5; i++) {
				AddItemToList (i, 10, 4);
			}
			TinhItem ();
			break;
		case 25:
			AddItemToList (0, 6, 4);
			for (int i = 1; i < 5; i++) {
				AddItemToList (i, 11, 4);
			}
			TinhItem ();
			break;
		case 26:
			AddItemToList (0, 7, 4);
			for (int i = 1; i < 5; i++) {
				AddItemToList (i, 12, 4);
			}
			TinhItem ();
			break;
		case 27:
			AddItemToList (0, 8, 4);
			for (int i = 1; i < 5; i++) {
				AddItemToList (i, 13, 4);
			}
			TinhItem ();
			break;
		case 28:
			AddItemToList (0, 9, 4);
			for (int i = 1; i < 5; i++) {
				AddItemToList (i, 14, 4);
			}
			TinhItem ();
			break;
		case 29:
			// Player level codes set a fixed level, reset experience to 0 and reload through the
			// LoadingShop scene.
			GameManager.lvPlayer = 10;
			GameManager.expPlayer = 0;
			SceneManager.LoadScene ("LoadingShop");
			break;
		case 30:
			GameManager.lvPlayer = 20;
			GameManager.expPlayer = 0;
			SceneManager.LoadScene ("LoadingShop");
			break;
		case 31:
			GameManager.lvPlayer = 30;
			GameManager.expPlayer = 0;
			SceneManager.LoadScene ("LoadingShop");
			break;
		case 32:
			GameManager.lvPlayer = 40;
			GameManager.expPlayer = 0;
			SceneManager.LoadScene ("LoadingShop");
			break;
		case 33:
			GameManager.lvPlayer = 50;
			GameManager.expPlayer = 0;
			SceneManager.LoadScene ("LoadingShop");
			break;
		case 34:
			// Stage codes set key_stage and clear idBonusMap below it; for example code 34 sets
			// stage 10 and entries 0 to 9 to 0.
			GameManager.key_stage = 10;
			CheckIDBonus (10);
			SceneManager.LoadScene ("LoadingShop");
			break;
		case 35:
			GameManager.key_stage = 20;
			CheckIDBonus (20);
			SceneManager.LoadScene ("LoadingShop");
			break;
		case 36:
			GameManager.key_stage = 30;
			CheckIDBonus (30);
			SceneManager.LoadScene ("LoadingShop");
			break;
		case 37:
			GameManager.key_stage = 40;
			CheckIDBonus (40);
			SceneManager.LoadScene ("LoadingShop");
			break;
		case 38:
			GameManager.key_stage = 50;
			CheckIDBonus (50);
			SceneManager.LoadScene ("LoadingShop");
			break;
		case 39:
			GameManager.key_stage = 60;
			CheckIDBonus (60);
			SceneManager.LoadScene ("LoadingShop");
			break;
		case 40:
			GameManager.key_stage = 70;
			CheckIDBonus (70);
			SceneManager.LoadScene ("LoadingShop");
			break;
		case 41:
			GameManager.key_stage = 80;
			CheckIDBonus (80);
			SceneManager.LoadScene ("LoadingShop");
			break;
		case 42:
			GameManager.key_stage = 90;
			CheckIDBonus (90);
			SceneManager.LoadScene ("LoadingShop");
			break;
		case 43:
			GameManager.key_stage = 100;
			CheckIDBonus (100);
			SceneManager.LoadScene ("LoadingShop");
			break;
		case 44:
			GameManager.totalGem += 6000;
			break;
		case 45:
			GameManager.lvPlayer = 60;
			GameManager.expPlayer = 0;
			SceneManager.LoadScene ("LoadingShop");
			break;

		}
	}

	/// <summary>
	/// Sets GameManager.idBonusMap entries 0 to keyS-1 to 0; for keyS 10 that is indices 0 to 9,
	/// and entries from keyS onward are left unchanged.
	/// </summary>
	void CheckIDBonus(int keyS){
		for (int i = 0; i < keyS; i++) {
			if (i < keyS) {
				GameManager.idBonusMap [i] = 0;
			} else {
				GameManager.idBonusMap [i] = -1;
			}
		}
	}

	/// <summary>
	/// Creates one bag item of the given type, level and color from the DataController template and
	/// appends it to ItemBags; GameManager.CountList is incremented first and passed to
	/// ItemController.Create.
	/// </summary>
	public void AddItemToList (int type, int  levelItem,int color) {
		GameManager.CountList++;
		int DType1;
		int DType2;
		int DType3;

		// Three independent draws, one per jewel slot; integer Random.Range excludes its upper
		// bound, so each is 0 or 1.
		int DRandom = UnityEngine.Random.Range (0, 2);
		int DRandomType2 = UnityEngine.Random.Range (0, 2);
		int DRandom3 = UnityEngine.Random.Range (0, 2);

		itemGet = DataController.GetInfoItemBytype (type, levelItem, color);

		// Types 0 and 3 get slot types 1 or 3; every other type gets 0 or 2.
		if (type == 0 || type == 3) {
			if (DRandom == 0) {
				DType1 = 1;
			} else {
				DType1 = 3;
			}
			if (DRandomType2 == 0) {
				DType2 = 1;
			} else {
				DType2 = 3;
			}
			if (DRandom3 == 0) {
				DType3 = 1;
			} else {
				DType3 = 3;
			}
		} else {
			if (DRandom == 0) {
				DType1 = 0;
			} else {
				DType1 = 2;
			}
			if (DRandomType2 == 0) {
				DType2 = 0;
			} else {
				DType2 = 2;
			}
			if (DRandom3 == 0) {
				DType3 = 0;
			} else {
				DType3 = 2;
			}
		}

		int numberSpecial;
		// Type 0 can draw special number 7; other types draw 0 to 6.
		if (type == 0) {
			numberSpecial = UnityEngine.Random.Range (0, 8);
		} else {
			numberSpecial = UnityEngine.Random.Range (0, 7);

		}
		itemGet.Information.numberSpecial = numberSpecial;

		// Each special number has its own percent range with the upper bound excluded, for example
		// special 4 gives 20 to 25 and special 7 gives 1 to 4.
		switch (numberSpecial) {
		case 0:
			randomPercent = UnityEngine.Random.Range (3, 9);
			break;
		case 1:
			randomPercent = UnityEngine.Random.Range (5, 11);
			break;
		case 2:
			randomPercent = UnityEngine.Random.Range (2, 7);
			break;
		case 3:
			randomPercent = UnityEngine.Random.Range (5, 11);
			break;
		case 4:
			randomPercent = UnityEngine.Random.Range (20, 26);
			break;
		case 5:
			randomPercent = UnityEngine.Random.Range (10, 16);
			break;
		case 6:
			randomPercent = UnityEngine.Random.Range (10, 21);
			break;
		case 7:
			randomPercent = UnityEngine.Random.Range (1, 5);
			break;
		}
		itemGet.Information.percentSpecial = randomPercent;

		// Only types 0 to 4 take the drawn slot types; for type 5 the typejewel values stay as
		// GetInfoItemBytype returned them, while numberSpecial and percentSpecial are still set.
		switch (type) {
		case 0:
			itemGet.Information.typejewel1 = DType1;
			itemGet.Information.typejewel2 = DType2;
			itemGet.Information.typejewel3 = DType3;
			break;
		case 1:
			itemGet.Information.typejewel1 = DType1;
			itemGet.Information.typejewel2 = DType2;
			itemGet.Information.typejewel3 = DType3;
			break;
		case 2:
			itemGet.Information.typejewel1 = DType1;
			itemGet.Information.typejewel2 = DType2;
			itemGet.Information.typejewel3 = DType3;
			break;
		case 3:
			itemGet.Information.typejewel1 = DType1;
			itemGet.Information.typejewel2 = DType2;
			itemGet.Information.typejewel3 = DType3;
			break;
		case 4:
			itemGet.Information.typejewel1 = DType1;
			itemGet.Information.typejewel2 = DType2;
			itemGet.Information.typejewel3 = DType3;
			break;
		}

		// Info is rebuilt field by field from the template, carrying the randomized slot types and
		// special values.
		Info infoCreate = Info.Create (
			                                 itemGet.Information.color,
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
			                                 itemGet.Information.Increase3
		                                 );
		// ItemBags.Count is read before the Add below, so it equals the index the new item takes
		// in the list.
		ItemController itemCreate = ItemController.Create (
			                                                 GameManager.CountList,
			                                                 levelItem,
			                                                 type,
			                                                 infoCreate,
			                                                 0,
			                                                 DataController.ItemBags.Count,
			                                                 0,
			                                                 0,
			                                                 itemGet.Information.hp,
			                                                 itemGet.Information.attack,
			                                                 itemGet.Information.armor
		                                                  );
		DataController.ItemBags.Add (itemCreate);
	}

	/// <summary>
	/// Counts bag items with isUse 0 into countItem; items with any other isUse value are not
	/// counted.
	/// </summary>
	void TinhItem ()
	{
		countItem = 0;
		for (int j = 0; j < DataController.ItemBags.Count; j++) {
			if (DataController.ItemBags [j].isUse == 0) {
				countItem += 1;
			}
		}
	}

	/// <summary>
	/// Counts jewels with isUse 0 into counJewel, the same way TinhItem counts items.
	/// </summary>
	void TinhJewels ()
	{
		counJewel = 0;
		for (int j = 0; j < DataController.JewelBags.Count; j++) {
			if (DataController.JewelBags [j].isUse == 0) {
				counJewel += 1;
			}
		}
	}

	/// <summary>
	/// Adds loop rounds of four jewels, one of each type 0 to 3; increases are 5 to 7 for types 0
	/// and 2, 3 to 6 for type 1 and 1 to 2 for type 3, so loop 2 adds eight jewels.
	/// </summary>
	void AddJewelsToList (int loop) {
		for (int i = 0; i < loop; i++) {
			for (int j = 0; j < 4; j++) {
				if (j == 0) {
					randomIncrease = UnityEngine.Random.Range (5, 8);
				} else if (j == 1) {
					randomIncrease = UnityEngine.Random.Range (3, 7);
				} else if (j == 2) {
					randomIncrease = UnityEngine.Random.Range (5, 8);
				} else if (j == 3) {
					randomIncrease = UnityEngine.Random.Range (1, 3);
				}
				GameManager.CountListJewels++;
				Jewels = DataController.GetInfoJewelBytype (j);
				// CountListJewels is raised once per jewel, and JewelBags.Count is read before
				// Add, so each jewel receives its list index.
				InfoJewel jewelsCreate = InfoJewel.Create (GameManager.CountListJewels, j, 0, randomIncrease, Jewels.priceSell, Jewels.nameJewel, DataController.JewelBags.Count, 1);
				DataController.JewelBags.Add (jewelsCreate);
			}
		}
	}
}
