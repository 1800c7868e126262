/*
 * Sets up a dropped equipment item when it spawns and records it in the player's bag. Start either
 * rolls a rarity color and a tier index from the current stage, or forces color 4 and tier 0 when
 * GameManager.InstanceItem is 2. It then picks sprites and a display name by slot type and tints
 * the label and glow from GameManager.colorLight. AddItemToList runs last: it reads base stats
 * from DataController, rolls a special bonus and the jewel slot kinds, and appends a new
 * ItemController to DataController.ItemBags and ItemDropsInGamePlay unless 40 unused items are
 * already held. Touching a Platform-tagged collider stops the drop's fall.
 */
using UnityEngine;
using System;

public class ItemDropController : MonoBehaviour
{
	public tk2dSprite spriteItemDrop;
	public tk2dSprite spriteLight;
	public tk2dTextMesh nameItemDrop;
	/// <summary>
	/// Slot type set from outside: 0 weapon, 1 head, 2 armor, 3 glove and 4 leg, matching the
	/// sprite tables Start picks from.
	/// </summary>
	public int typesItemDrop;
	/// <summary>
	/// Tier index into the type's sprite table and into the name arrays. checkID sets it, or the
	/// InstanceItem case forces it to 0.
	/// </summary>
	public int IdItemdrop;
	/// <summary>
	/// Rarity index from 0 to 4. It picks the GameManager.colorLight tint and is passed as the
	/// color to DataController.GetInfoItemBytype.
	/// </summary>
	private int numberColor;
	private float randomColor;
	private int maxRandom;
	private int minRandom;
	/// <summary>
	/// Filled by Random.Range(0, 100) with int arguments, so it holds a whole number from 0 to 99
	/// stored as a float.
	/// </summary>
	private float randomWeapon;
	private ItemController itemGet;
	private int countItem;
	/// <summary>
	/// Percent rolled for the chosen special; AddItemToList sets the range for each special index.
	/// </summary>
	private int randomPercent;
	/// <summary>
	/// Scene object tagged InstanceEnemy, whose InstanceEnemyController is told when the bag is
	/// full.
	/// </summary>
	private GameObject Instance;
	/// <summary>
	/// Names for non-weapon drops, indexed by IdItemdrop; the 17 entries cover indexes 0 to 16.
	/// </summary>
	private string[] nameItem = new string[] {"Shard",
											"Vanquisher",
											"Bull",
											"Divine",
											"Betrayer",
											"Thorn",
											"Bat",
											"Ronin",
											"Hawk",
											"Monster",
											"Nightfall",
											"Pyramid",
											"God Slayer",
											"Anubis",
											"Eternity",
											"Nazi", 
											"Vengeance"};
	/// <summary>
	/// Names for weapon drops, indexed by IdItemdrop; the 11 entries cover indexes 0 to 10.
	/// </summary>
	private string[] nameItemWeapon = new string[] {"Wolf", "Ugly and Beauty", "The Oculus", "Betrayal", "Thunder", "Storm", "Brutality", "Nightglow", "Perdition", "Seism", "Illusion"};
	// Use this for initialization
	void Start ()
	{
		// Looked up first, so AddItemToList at the end of Start can reach the full-bag notifier.
		Instance = GameObject.FindGameObjectWithTag ("InstanceEnemy");
		// When GameManager.InstanceItem is exactly 2, both rolls are skipped. The drop gets color
		// 4 and tier 0, and the counter moves past 2, so this branch does not repeat until the
		// counter is set back to 2.
		if (GameManager.InstanceItem != 2) {
			// The color roll and the tier roll are independent; checkID reads only the stage and
			// the type.
			getColorRandom ();
			checkID ();
		} else {
			numberColor = 4;
			IdItemdrop = 0;
			GameManager.InstanceItem++;
		}
		// The item sprite and its glow use the same sprite name. A type outside 0 to 4 leaves both
		// sprites unchanged.
		switch (typesItemDrop) {
		case 0:
			spriteItemDrop.SetSprite (GameManager.namespriteWeapon [IdItemdrop]);
			spriteLight.SetSprite (GameManager.namespriteWeapon [IdItemdrop]);
			break;
		case 1:
			spriteItemDrop.SetSprite (GameManager.namespriteHead [IdItemdrop]);
			spriteLight.SetSprite (GameManager.namespriteHead [IdItemdrop]);
			break;
		case 2:
			spriteItemDrop.SetSprite (GameManager.namespriteArmor [IdItemdrop]);
			spriteLight.SetSprite (GameManager.namespriteArmor [IdItemdrop]);
			break;
		case 3:
			spriteItemDrop.SetSprite (GameManager.namespriteGlove [IdItemdrop]);
			spriteLight.SetSprite (GameManager.namespriteGlove [IdItemdrop]);
			break;
		case 4:
			spriteItemDrop.SetSprite (GameManager.namespriteLeg [IdItemdrop]);
			spriteLight.SetSprite (GameManager.namespriteLeg [IdItemdrop]);
			break;
		}
		// Weapons take their name from nameItemWeapon and every other type from nameItem; Commit
		// pushes the new text to the mesh.
		if (typesItemDrop == 0) {
			nameItemDrop.text = nameItemWeapon [IdItemdrop];
			nameItemDrop.Commit ();
		} else {
			nameItemDrop.text = nameItem [IdItemdrop];
			nameItemDrop.Commit ();
		}
		// The label and the glow share one rarity tint.
		nameItemDrop.color = GameManager.colorLight [numberColor];
		spriteLight.color = GameManager.colorLight [numberColor];
		// Runs last, so typesItemDrop, IdItemdrop and numberColor are final before they are
		// stored.
		AddItemToList ();
	}

	/// <summary>
	/// Maps a float roll in [0, 100] to five rarity bands: below 35 gives 0 (35%), 35 to 65 gives 1
	/// (30%), 65 to 88 gives 2 (23%), 88 to 96 gives 3 (8%), and 96 and up gives 4 (about 4%). For
	/// example, a roll of 70.2 gives color 2.
	/// </summary>
	private void getColorRandom ()
	{
		randomColor = UnityEngine.Random.Range (0f, 100f);
		if (randomColor < 35f) {
			numberColor = 0;
		} else if (randomColor >= 35f && randomColor < 65f) {
			numberColor = 1;
		} else if (randomColor >= 65f && randomColor < 88f) {
			numberColor = 2;
		} else if (randomColor >= 88f && randomColor < 96f) {
			numberColor = 3;
		} else {
			numberColor = 4;
		}
	}

	/// <summary>
	/// Picks the tier index from GameManager.stage and one roll of 0 to 99. Types 1 to 4 share one
	/// table and weapons use another; any other type leaves IdItemdrop as it was. Below stage 200,
	/// most stage bands split the roll at two cut points that move linearly with the stage, across
	/// three consecutive tiers. From stage 200 the roll is split 50/30/20 and each part looks up
	/// the tier in its own per-stage table.
	/// </summary>
	private void checkID ()
	{
		if (typesItemDrop > 0 && typesItemDrop < 5) {
			// Stages 0 to 9 use cut points 100 - 10*stage and 100 - 3*stage over tiers 0, 1 and 2.
			// At stage 4 the cuts are 60 and 88, giving 60% tier 0, 28% tier 1 and 12% tier 2. At
			// stage 0 both cuts are 100, so every roll gives tier 0.
			if (GameManager.stage < 200) {
				if (GameManager.stage < 10) {
					randomWeapon = UnityEngine.Random.Range (0, 100);
					if (randomWeapon < (100 - (GameManager.stage * 10))) {
						IdItemdrop = 0;
					} else if (randomWeapon >= (100 - (GameManager.stage * 10)) && randomWeapon < (100 - (GameManager.stage * 3))) {
						IdItemdrop = 1;
					} else {
						IdItemdrop = 2;
					}
				} else if (GameManager.stage >= 10 && GameManager.stage < 20) {
					randomWeapon = UnityEngine.Random.Range (0, 100);
					// Stages 10 to 19 use cuts 80 - 8*(stage - 10) and 100 - 3*(stage - 10) over
					// tiers 1 to 3. At stage 15 the cuts are 40 and 85, giving 40% tier 1, 45%
					// tier 2 and 15% tier 3.
					if (randomWeapon < 80 - ((GameManager.stage - 10) * 8)) {
						IdItemdrop = 1;
					} else if (randomWeapon >= (80 - ((GameManager.stage - 10) * 8)) && randomWeapon < (100 - ((GameManager.stage - 10) * 3))) {
						IdItemdrop = 2;
					} else {
						IdItemdrop = 3;
					}
				} else if (GameManager.stage >= 20 && GameManager.stage < 25) {
					randomWeapon = UnityEngine.Random.Range (0, 100);
					// Stages 20 to 24 use steeper slopes of 18 and 7 over tiers 2 to 4. At stage
					// 22 the cuts are 44 and 86, giving 44% tier 2, 42% tier 3 and 14% tier 4.
					if (randomWeapon < 80 - ((GameManager.stage - 20) * 18)) {
						IdItemdrop = 2;
					} else if (randomWeapon >= (80 - ((GameManager.stage - 20) * 18)) && randomWeapon < (100 - ((GameManager.stage - 20) * 7))) {
						IdItemdrop = 3;
					} else {
						IdItemdrop = 4;
					}
				} else if (GameManager.stage >= 25 && GameManager.stage < 30) {
					randomWeapon = UnityEngine.Random.Range (0, 100);
					// Uses the same slopes of 18 and 7, offset by 25, over tiers 3 to 5.
					if (randomWeapon < 80 - ((GameManager.stage - 25) * 18)) {
						IdItemdrop = 3;
					} else if (randomWeapon >= (80 - ((GameManager.stage - 25) * 18)) && randomWeapon < (100 - ((GameManager.stage - 25) * 7))) {
						IdItemdrop = 4;
					} else {
						IdItemdrop = 5;
					}
				} else if (GameManager.stage >= 30 && GameManager.stage < 35) {
					randomWeapon = UnityEngine.Random.Range (0, 100);
					// Uses the same slopes of 18 and 7, offset by 30, over tiers 5 to 7.
					if (randomWeapon < 80 - ((GameManager.stage - 30) * 18)) {
						IdItemdrop = 5;
					} else if (randomWeapon >= (80 - ((GameManager.stage - 30) * 18)) && randomWeapon < (100 - ((GameManager.stage - 30) * 7))) {
						IdItemdrop = 6;
					} else {
						IdItemdrop = 7;
					}
				} else if (GameManager.stage >= 35 && GameManager.stage < 45) {
					randomWeapon = UnityEngine.Random.Range (0, 100);
					// From stage 35 to 74, each ten-stage band uses slopes of 8 and 3 and moves up
					// one tier per band: 6-8, 7-9, 8-10 and then 9-11. Stage 44 here gives cuts of
					// 8 and 73.
					if (randomWeapon < 80 - ((GameManager.stage - 35) * 8)) {
						IdItemdrop = 6;
					} else if (randomWeapon >= (80 - ((GameManager.stage - 35) * 8)) && randomWeapon < (100 - ((GameManager.stage - 35) * 3))) {
						IdItemdrop = 7;
					} else {
						IdItemdrop = 8;
					}
				} else if (GameManager.stage >= 45 && GameManager.stage < 55) {
					randomWeapon = UnityEngine.Random.Range (0, 100);
					if (randomWeapon < 80 - ((GameManager.stage - 45) * 8)) {
						IdItemdrop = 7;
					} else if (randomWeapon >= (80 - ((GameManager.stage - 45) * 8)) && randomWeapon < (100 - ((GameManager.stage - 45) * 3))) {
						IdItemdrop = 8;
					} else {
						IdItemdrop = 9;
					}
				} else if (GameManager.stage >= 55 && GameManager.stage < 65) {
					randomWeapon = UnityEngine.Random.Range (0, 100);
					if (randomWeapon < 80 - ((GameManager.stage - 55) * 8)) {
						IdItemdrop = 8;
					} else if (randomWeapon >= (80 - ((GameManager.stage - 55) * 8)) && randomWeapon < (100 - ((GameManager.stage - 55) * 3))) {
						IdItemdrop = 9;
					} else {
						IdItemdrop = 10;
					}
				} else if (GameManager.stage >= 65 && GameManager.stage < 75) {
					randomWeapon = UnityEngine.Random.Range (0, 100);
					if (randomWeapon < 80 - ((GameManager.stage - 65) * 8)) {
						IdItemdrop = 9;
					} else if (randomWeapon >= (80 - ((GameManager.stage - 65) * 8)) && randomWeapon < (100 - ((GameManager.stage - 65) * 3))) {
						IdItemdrop = 10;
					} else {
						IdItemdrop = 11;
					}
				} else if (GameManager.stage >= 75 && GameManager.stage < 85) {
					randomWeapon = UnityEngine.Random.Range (0, 100);
					// Only two tiers here, split at 80 - 7*(stage - 75). Stage 84 gives 17% tier
					// 10 and 83% tier 11.
					if (randomWeapon < 80 - ((GameManager.stage - 75) * 7)) {
						IdItemdrop = 10;
					} else {
						IdItemdrop = 11;
					}
				} else if (GameManager.stage >= 85 && GameManager.stage < 100) {
					// Stages 85 to 99 always give tier 11, with no roll.
					IdItemdrop = 11;
				} else if (GameManager.stage >= 100 && GameManager.stage < 120) {
					randomWeapon = UnityEngine.Random.Range (0, 100);
					// Both lower branches give tier 12, so only the upper cut, 100 - (stage -
					// 100), matters. At stage 110, rolls of 90 to 99 give tier 13 (10%).
					if (randomWeapon < 80 - ((GameManager.stage - 100) * 4)) {
						IdItemdrop = 12;
					} else if (randomWeapon >= (80 - ((GameManager.stage - 100) * 4)) && randomWeapon < (100 - ((GameManager.stage - 100) * 1))) {
						IdItemdrop = 12;
					} else {
						IdItemdrop = 13;
					}
				} else if (GameManager.stage >= 120 && GameManager.stage < 150) {
					randomWeapon = UnityEngine.Random.Range (0, 100);
					// Stages 120 to 149 give 60% tier 12 and 40% tier 13.
					if (randomWeapon < 60f) {
						IdItemdrop = 12;
					} else {
						IdItemdrop = 13;
					}
				} else if (GameManager.stage >= 150 && GameManager.stage < 170) {
					randomWeapon = UnityEngine.Random.Range (0, 100);
					if (randomWeapon < 50) {
						IdItemdrop = 13;
					} else {
						IdItemdrop = 14;
					}
				} else {
					// Stages 170 to 199 land here, giving 60% tier 14 and 40% tier 15.
					randomWeapon = UnityEngine.Random.Range (0, 100);
					if (randomWeapon < 60) {
						IdItemdrop = 14;
					} else {
						IdItemdrop = 15;
					}
				}
			} else {
				// For stage 200 and above, rolls below 50 (50%), 50 to 79 (30%) and 80 to 99 (20%)
				// each pick from a per-stage table for stages 200 to 214. Any other stage leaves
				// IdItemdrop unchanged. For example, at stage 205 a roll of 62 gives tier 8.
				randomWeapon = UnityEngine.Random.Range (0, 100);
				if (randomWeapon < 50) {
					switch (GameManager.stage) {
					case 200: 
						IdItemdrop = 2;
						break;
					case 201: 
						IdItemdrop = 3;
						break;
					case 202: 
						IdItemdrop = 4;
						break;
					case 203: 
						IdItemdrop = 5;
						break;
					case 204: 
						IdItemdrop = 6;
						break;
					case 205: 
						IdItemdrop = 7;
						break;
					case 206: 
						IdItemdrop = 8;
						break;
					case 207: 
						IdItemdrop = 9;
						break;
					case 208:
						IdItemdrop = 10;
						break;
					case 209: 
						IdItemdrop = 10;
						break;
					case 210:
						IdItemdrop = 11;
						break;
					case 211: 
						IdItemdrop = 11;
						break;
					case 212: 
						IdItemdrop = 12;
						break;
					case 213: 
						IdItemdrop = 12;
						break;
					case 214: 
						IdItemdrop = 13;
						break;
					}
				} else if (randomWeapon >= 50 && randomWeapon < 80) {
					switch (GameManager.stage) {
					case 200: 
						IdItemdrop = 3;
						break;
					case 201: 
						IdItemdrop = 4;
						break;
					case 202: 
						IdItemdrop = 5;
						break;
					case 203: 
						IdItemdrop = 6;
						break;
					case 204: 
						IdItemdrop = 7;
						break;
					case 205: 
						IdItemdrop = 8;
						break;
					case 206: 
						IdItemdrop = 9;
						break;
					case 207: 
						IdItemdrop = 10;
						break;
					case 208: 
						IdItemdrop = 10;
						break;
					case 209: 
						IdItemdrop = 11;
						break;	
					case 210: 
						IdItemdrop = 11;
						break;
					case 211:
						IdItemdrop = 12;
						break;
					case 212: 
						IdItemdrop = 12;
						break;
					case 213: 
						IdItemdrop = 13;
						break;
					case 214: 
						IdItemdrop = 14;
						break;
					}
				} else {
					switch (GameManager.stage) {
					case 200: 
						IdItemdrop = 4;
						break;
					case 201: 
						IdItemdrop = 5;
						break;
					case 202: 
						IdItemdrop = 6;
						break;
					case 203: 
						IdItemdrop = 7;
						break;
					case 204: 
						IdItemdrop = 8;
						break;
					case 205: 
						IdItemdrop = 9;
						break;
					case 206: 
						IdItemdrop = 10;
						break;
					case 207: 
						IdItemdrop = 10;
						break;
					case 208: 
						IdItemdrop = 11;
						break;
					case 209:
						IdItemdrop = 11;
						break;
					case 210: 
						IdItemdrop = 12;
						break;
					case 211: 
						IdItemdrop = 12;
						break;
					case 212:
						IdItemdrop = 13;
						break;
					case 213: 
						IdItemdrop = 14;
						break;
					case 214: 
						IdItemdrop = 14;
						break;
					}
				} 
			}
		} else if (typesItemDrop == 0) {
			if (GameManager.stage < 200) {
				// Weapons at stages 0 to 9 split at 70 - 4*stage between tiers 0 and 1. Stage 5
				// gives 50% for each tier.
				if (GameManager.stage < 10) {
					randomWeapon = UnityEngine.Random.Range (0, 100);
					if (randomWeapon < (70 - (GameManager.stage * 4))) {
						IdItemdrop = 0;
					} else {
						IdItemdrop = 1;
					}
				} else if (GameManager.stage >= 10 && GameManager.stage < 30) {
					randomWeapon = UnityEngine.Random.Range (0, 100);
					// Example at stage 20: the cut points are 40 and 90, giving 40% tier 1, 50%
					// tier 2 and 10% tier 3.
					if (randomWeapon < (80 - ((GameManager.stage - 10) * 4))) {
						IdItemdrop = 1;
					} else if (randomWeapon >= (80 - ((GameManager.stage - 10) * 4)) && randomWeapon < (100 - ((GameManager.stage - 10) * 1))) {
						IdItemdrop = 2;
					} else {
						IdItemdrop = 3;
					}
				} else if (GameManager.stage >= 30 && GameManager.stage < 40) {
					randomWeapon = UnityEngine.Random.Range (0, 100);
					// Stages 30 to 39 use slopes of 8 and 3 over tiers 2 to 4. Stage 35 gives cuts
					// of 40 and 85.
					if (randomWeapon < (80 - ((GameManager.stage - 30) * 8))) {
						IdItemdrop = 2;
					} else if (randomWeapon >= (80 - ((GameManager.stage - 30) * 8)) && randomWeapon < (100 - ((GameManager.stage - 30) * 3))) {
						IdItemdrop = 3;
					} else {
						IdItemdrop = 4;
					}
				} else if (GameManager.stage >= 40 && GameManager.stage < 60) {
					randomWeapon = UnityEngine.Random.Range (0, 100);
					// Stages 40 to 99 run in 20-stage bands with the same slopes of 4 and 1 as
					// stages 10 to 29, stepping tiers up one per band: 3-5, 4-6 and then 5-7.
					if (randomWeapon < 80 - ((GameManager.stage - 40) * 4)) {
						IdItemdrop = 3;
					} else if (randomWeapon >= (80 - ((GameManager.stage - 40) * 4)) && randomWeapon < (100 - ((GameManager.stage - 40) * 1))) {
						IdItemdrop = 4;
					} else {
						IdItemdrop = 5;
					}
				} else if (GameManager.stage >= 60 && GameManager.stage < 80) {
					randomWeapon = UnityEngine.Random.Range (0, 100);
					if (randomWeapon < 80 - ((GameManager.stage - 60) * 4)) {
						IdItemdrop = 4;
					} else if (randomWeapon >= (80 - ((GameManager.stage - 60) * 4)) && randomWeapon < (100 - ((GameManager.stage - 60) * 1))) {
						IdItemdrop = 5;
					} else {
						IdItemdrop = 6;
					}
				} else if (GameManager.stage >= 80 && GameManager.stage < 100) {
					randomWeapon = UnityEngine.Random.Range (0, 100);
					if (randomWeapon < 80 - ((GameManager.stage - 80) * 4)) {
						IdItemdrop = 5;
					} else if (randomWeapon >= (80 - ((GameManager.stage - 80) * 4)) && randomWeapon < (100 - ((GameManager.stage - 80) * 1))) {
						IdItemdrop = 6;
					} else {
						IdItemdrop = 7;
					}
				} else if (GameManager.stage >= 100 && GameManager.stage < 120) {
					randomWeapon = UnityEngine.Random.Range (0, 100);
					if (randomWeapon < 80 - ((GameManager.stage - 100) * 4)) {
						// Both lower branches give tier 7, and rolls at or above 100 - (stage -
						// 100) give tier 8. Stage 115 gives 15% tier 8.
						IdItemdrop = 7;
					} else if (randomWeapon >= (80 - ((GameManager.stage - 100) * 4)) && randomWeapon < (100 - ((GameManager.stage - 100) * 1))) {
						IdItemdrop = 7;
					} else {
						IdItemdrop = 8;
					}
				} else {
					// Weapons at stages 120 to 199 give 70% tier 8 and 30% tier 9.
					randomWeapon = UnityEngine.Random.Range (0, 100);
					if (randomWeapon < 70) {
						IdItemdrop = 8;
					} else {
						IdItemdrop = 9;
					}
				}
			} else {
				// Weapons at stage 200 and up use the same 50/30/20 split as the other types but
				// their own per-stage tables, which reach tier 8 at most.
				randomWeapon = UnityEngine.Random.Range (0, 100);
				if (randomWeapon < 50) {
					switch (GameManager.stage) {
					case 200: 
						IdItemdrop = 1;
						break;
					case 201:
						IdItemdrop = 1;
						break;
					case 202: 
						IdItemdrop = 2;
						break;
					case 203: 
						IdItemdrop = 2;
						break;
					case 204: 
						IdItemdrop = 3;
						break;
					case 205: 
						IdItemdrop = 3;
						break;
					case 206: 
						IdItemdrop = 4;
						break;
					case 207: 
						IdItemdrop = 4;
						break;
					case 208: 
						IdItemdrop = 5;
						break;
					case 209: 
						IdItemdrop = 6;
						break;
					case 210: 
						IdItemdrop = 6;
						break;
					case 211: 
						IdItemdrop = 7;
						break;
					case 212: 
						IdItemdrop = 7;
						break;
					case 213: 
						IdItemdrop = 7;
						break;
					case 214: 
						IdItemdrop = 8;
						break;
					}
				} else if (randomWeapon >= 50 && randomWeapon < 80) {
					switch (GameManager.stage) {
					case 200: 
						IdItemdrop = 2;
						break;
					case 201: 
						IdItemdrop = 2;
						break;
					case 202: 
						IdItemdrop = 3;
						break;
					case 203: 
						IdItemdrop = 3;
						break;
					case 204: 
						IdItemdrop = 4;
						break;
					case 205: 
						IdItemdrop = 4;
						break;
					case 206: 
						IdItemdrop = 5;
						break;
					case 207: 
						IdItemdrop = 5;
						break;
					case 208: 
						IdItemdrop = 6;
						break;
					case 209: 
						IdItemdrop = 6;
						break;
					case 210: 
						IdItemdrop = 7;
						break;
					case 211: 
						IdItemdrop = 7;
						break;
					case 212: 
						IdItemdrop = 7;
						break;
					case 213: 
						IdItemdrop = 8;
						break;
					case 214: 
						IdItemdrop = 8;
						break;
					}
				} else {
					switch (GameManager.stage) {
					case 200: 
						IdItemdrop = 3;
						break;
					case 201: 
						IdItemdrop = 3;
						break;
					case 202: 
						IdItemdrop = 4;
						break;
					case 203: 
						IdItemdrop = 4;
						break;
					case 204: 
						IdItemdrop = 5;
						break;
					case 205: 
						IdItemdrop = 5;
						break;
					case 206: 
						IdItemdrop = 6;
						break;
					case 207: 
						IdItemdrop = 6;
						break;
					case 208: 
						IdItemdrop = 6;
						break;
					case 209: 
						IdItemdrop = 7;
						break;
					case 210: 
						IdItemdrop = 7;
						break;
					case 211: 
						IdItemdrop = 7;
						break;
					case 212: 
						IdItemdrop = 8;
						break;
					case 213: 
						IdItemdrop = 8;
						break;
					case 214: 
						IdItemdrop = 8;
						break;
					}
				}
			}
		}	
	}

	/// <summary>
	/// Counts the bag entries whose isUse is 0 and adds a new item only while that count is under
	/// 40. Otherwise it asks InstanceEnemyController for the full-bag notice and stores nothing. On
	/// success it increments GameManager.CountList and passes it to ItemController.Create. Before
	/// that, it sets the special and jewel fields on the template from
	/// DataController.GetInfoItemBytype and builds an Info from all its fields.
	/// </summary>
	public void AddItemToList ()
	{
		// Reset on each call, because the field keeps its value between calls.
		countItem = 0;
		for (int i = 0; i < DataController.ItemBags.Count; i++) {
			if (DataController.ItemBags [i].isUse == 0) {
				countItem++;
			}
		}
		// Only entries with isUse 0 count toward the 40 limit; entries with any other isUse value
		// do not block the pickup.
		if (countItem < 40) {
			GameManager.CountList++;
			int typejewel1;
			// While GameManager.Tutorial is 0 or 1, the first jewel roll is forced to 0. The other
			// two rolls always give 0 or 1, because Range with int arguments excludes the upper
			// bound.
			if (GameManager.Tutorial == 0 || GameManager.Tutorial == 1) {
				typejewel1 = 0;
			} else {
				typejewel1 = UnityEngine.Random.Range (0, 2);
			}
			int typejewel2 = UnityEngine.Random.Range (0, 2);
			int typejewel3 = UnityEngine.Random.Range (0, 2);
			// Base stats for this type, tier and color. The special and jewel fields of its
			// Information are overwritten below before they are passed to Info.Create.
			itemGet = DataController.GetInfoItemBytype (typesItemDrop, IdItemdrop, numberColor);
			int numberSpecial;
			// Weapons roll a special from 0 to 7 and other types from 0 to 6, so special 7 occurs
			// only on weapons.
			if (typesItemDrop == 0) {
				numberSpecial = UnityEngine.Random.Range (0, 8);
			} else {
				numberSpecial = UnityEngine.Random.Range (0,7);
			}
			itemGet.Information.numberSpecial = numberSpecial;

			// Each special index has its own percent range, with the upper bound excluded: 0 gives
			// 3 to 8, 1 and 3 give 5 to 10, 2 gives 2 to 6, 4 gives 20 to 25, 5 gives 10 to 15, 6
			// gives 10 to 20 and 7 gives 1 to 4.
			switch (numberSpecial) {
			case 0:
				randomPercent = (UnityEngine.Random.Range (3, 9));
				break;
			case 1:
				randomPercent = (UnityEngine.Random.Range (5, 11));
				break;
			case 2:
				randomPercent = (UnityEngine.Random.Range (2, 7));
				break;
			case 3:
				randomPercent = (UnityEngine.Random.Range (5, 11));
				break;
			case 4:
				randomPercent = (UnityEngine.Random.Range (20, 26));
				break;
			case 5:
				randomPercent = (UnityEngine.Random.Range (10, 16));
				break;
			case 6:
				randomPercent = (UnityEngine.Random.Range (10, 21));
				break;	
			case 7:
				randomPercent = (UnityEngine.Random.Range (1, 5));
				break;
			}
			itemGet.Information.percentSpecial = randomPercent;
			// The jewel slot kinds depend on the type. Weapons and gloves map each 0/1 roll to 1
			// or 3, while head, armor and leg map it to 0 or 2. For a glove with rolls 0, 1 and 1,
			// the slots become 1, 3 and 3. Other types keep the template values.
			switch (typesItemDrop) {
			case 0:
				if (typejewel1 == 0) {
					itemGet.Information.typejewel1 = 1;
				} else {
					itemGet.Information.typejewel1 = 3;
				}

				if (typejewel2 == 0) {
					itemGet.Information.typejewel2 = 1;
				} else {
					itemGet.Information.typejewel2 = 3;
				}

				if (typejewel3 == 0) {
					itemGet.Information.typejewel3 = 1;
				} else {
					itemGet.Information.typejewel3 = 3;
				}
				break;
			case 1:
				if (typejewel1 == 0) {
					itemGet.Information.typejewel1 = 0;
				} else {
					itemGet.Information.typejewel1 = 2;
				}

				if (typejewel2 == 0) {
					itemGet.Information.typejewel2 = 0;
				} else {
					itemGet.Information.typejewel2 = 2;
				}

				if (typejewel3 == 0) {
					itemGet.Information.typejewel3 = 0;
				} else {
					itemGet.Information.typejewel3 = 2;
				}
				break;
			case 2:
				if (typejewel1 == 0) {
					itemGet.Information.typejewel1 = 0;
				} else {
					itemGet.Information.typejewel1 = 2;
				}

				if (typejewel2 == 0) {
					itemGet.Information.typejewel2 = 0;
				} else {
					itemGet.Information.typejewel2 = 2;
				}

				if (typejewel3 == 0) {
					itemGet.Information.typejewel3 = 0;
				} else {
					itemGet.Information.typejewel3 = 2;
				}
				break;
			case 3:
				if (typejewel1 == 0) {
					itemGet.Information.typejewel1 = 1;
				} else {
					itemGet.Information.typejewel1 = 3;
				}

				if (typejewel2 == 0) {
					itemGet.Information.typejewel2 = 1;
				} else {
					itemGet.Information.typejewel2 = 3;
				}

				if (typejewel3 == 0) {
					itemGet.Information.typejewel3 = 1;
				} else {
					itemGet.Information.typejewel3 = 3;
				}
				break;
			case 4:
				if (typejewel1 == 0) {
					itemGet.Information.typejewel1 = 0;
				} else {
					itemGet.Information.typejewel1 = 2;
				}

				if (typejewel2 == 0) {
					itemGet.Information.typejewel2 = 0;
				} else {
					itemGet.Information.typejewel2 = 2;
				}

				if (typejewel3 == 0) {
					itemGet.Information.typejewel3 = 0;
				} else {
					itemGet.Information.typejewel3 = 2;
				}
				break;
			}
			Info info = Info.Create (itemGet.Information.color, 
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
			// GameManager.CountList has already been incremented. The sixth argument is the bag
			// count taken before the Add below, which is the index the item is about to occupy.
			ItemController Items = ItemController.Create (GameManager.CountList, 
				                       IdItemdrop, 
				                       typesItemDrop, 
				                       info, 
				                       0, 
				                       DataController.ItemBags.Count, 
				                       0, 
				                       0,
				                       itemGet.Information.hp,
				                       itemGet.Information.attack,
				                       itemGet.Information.armor);
			// The new item goes into both the bag list and the list of drops collected during
			// play.
			DataController.ItemBags.Add (Items);
			DataController.ItemDropsInGamePlay.Add (Items);
		} else {
			// Nothing is stored in this branch, but Start has already set the sprite and the name,
			// so the drop is still shown.
			Instance.GetComponent<InstanceEnemyController> ().NotificeFullItem ();
		}
	}

	/// <summary>
	/// On touching a Platform-tagged collider, the drop stops falling. Gravity is zeroed, velocity
	/// is cleared, and the drop snaps to y = -1.8 with z reset to 0 while keeping its x.
	/// </summary>
	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.gameObject.tag == "Platform") {
			this.gameObject.GetComponent<Rigidbody2D> ().gravityScale = 0;
			this.gameObject.GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
			this.transform.position = new Vector3 (this.transform.position.x, -1.8f, 0);
		}
	}
}
