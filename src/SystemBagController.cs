/*
 * Builds and drives an inventory and equipment panel from DataController.ItemBags: entries with
 * isUse == 0 become icons laid out in the BoxRight slots and tracked in GameManager.ListAllItem,
 * and the other entries become icons under the BG_item slot for their typeOfItem. Equipping
 * (InstanceItem) and unequipping (InstanceItemClose) write the per-slot arrays in GameManager,
 * refresh both character previews, then re-sort the list with SapXep and recompute stats. The tab
 * buttons filter the list by item type through SortPosition. setTextInfoPlayer adds up item stats,
 * jewels, specials, set bonuses (counted in dem and applied by Tinh), level and pet bonuses, then
 * writes the results to the text meshes and to GameManager. It also computes a power score,
 * reports it to the social leaderboard and animates the shown power toward the new value.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using DG.Tweening;
public class SystemBagController : MonoBehaviour {
	/// <summary>
	/// One slot per typeOfItem, indexed by that value; each slot is meant to hold a single icon, so
	/// the existing first child is destroyed before a new one is added.
	/// </summary>
	public GameObject[] BG_item;
	/// <summary>
	/// Grid cells filled in order by count; the number of listed icons must not exceed
	/// BoxRight.Length, because count indexes this array directly.
	/// </summary>
	public GameObject[] BoxRight;

	public GameObject demoItem;

	public GameObject demoItemuse;

	/// <summary>
	/// Seven tabs: index 0 shows every item that is not in use, and index n from 1 to 6 shows only
	/// items whose typeOfItem is n - 1. ON and OFF hold the two visual states of the same tab.
	/// </summary>
	public GameObject [] btnAllTabON;
	public GameObject [] btnAllTabOFF;

	public GameObject SystemShop;

	/// <summary>
	/// True when dem has an entry above 3, which happens only when all four of wear[1] to wear[4]
	/// hold the same value; it toggles both _effectSet objects.
	/// </summary>
	public static bool _isFull;

	/// <summary>
	/// Scratch arrays that hold the three jewel sockets of the item currently being summed in
	/// setTextInfoPlayer; each one is overwritten for every item.
	/// </summary>
	int[] IncreaseItemJewel = new int[3];
	int[] typeItemJewel = new int[3];
	int[] ItemJewel = new int[3];

	public InfoPlayerController player;
	public InfoPlayerController player1;
	ItemController itemAll;
	/// <summary>
	/// Index of the next free BoxRight cell while icons are being placed; every rebuild or re-sort
	/// resets it to 0.
	/// </summary>
	int count;
	/// <summary>
	/// Active tab index, using the same numbering as btnAllTabON; SortPosition and
	/// InstanceItemClose read it to decide which items are shown.
	/// </summary>
	int typesofSX;


	/// <summary>
	/// Indices 0 to 3 show the base hp, attack, armor and crit, and indices 4 to 7 show the
	/// matching bonuses with a leading "+".
	/// </summary>
	public tk2dTextMesh[] TexhMeshInfoPlayer;
	int attackPlayer;

	float hpPlayer;

	int armorPlayer;

	float critPlayer;

	int currentattackPlayer;

	float currenthpPlayer;

	float currentcritPlayer;

	int currentarmorPlayer;

	/// <summary>
	/// Flat bonuses. Tinh fills them from set bonuses, and setTextInfoPlayer then adds the
	/// percentage part computed from the base values.
	/// </summary>
	int IncreaseattackPlayer;

	float IncreasehpPlayer;

	int IncreasearmorPlayer;

	/// <summary>
	/// Percent totals gathered from jewels, item specials, set bonuses and pets; all of them are
	/// reset at the start of setTextInfoPlayer.
	/// </summary>
	int percentAttack;

	int percentHp;

	int percentArmor;

	int percentCrit;

	int percentlifeSteal;

	int percentcoinDrop;

	int percentreturndame;

	int percentEXP;

	public tk2dUIScrollableArea scroll;

	public GameObject Board;
	/// <summary>
	/// Rebuilds the whole panel each time it is shown: it resets to tab 0, clears both kinds of
	/// slot, recreates icons from ItemBags, sorts them and refreshes the stats.
	/// </summary>
	void OnEnable(){


		_arrow.SetActive(false);

		// The scale-in pop runs only once the tutorial counter is past 3; Onclickclose puts the
		// board back at 0.1 so this tween starts from small.
		if(GameManager.Tutorial > 3){

			Board.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
			Board.transform.DOScale(1f,0.75f).SetEase(Ease.OutBack);

		}


		scroll.Value = 0;
		typesofSX = 0;
		for(int i=0;i<7;i++)
		{
			if(i == typesofSX)
			{
				btnAllTabON[i].SetActive(true);
				btnAllTabOFF[i].SetActive(false);
			}
			else{
				btnAllTabON[i].SetActive(false);
				btnAllTabOFF[i].SetActive(true);
			}
		}
		count = 0;
		// Clears the equipped-slot icons so the loop below can place fresh ones under BG_item
		// without keeping stale icons.
		for(int i=0;i<BG_item.Length;i++)
		{
			if(BG_item[i].transform.childCount > 0)
			{
				Destroy(BG_item[i].transform.GetChild(0).gameObject);
			}
		}
		// The list is cleared before DeleteChild destroys the BoxRight icons, so it never holds
		// references to destroyed objects.
		GameManager.ListAllItem.Clear();
		DeleteChild();
		for(int i=0;i<DataController.ItemBags.Count;i++)
		{
			// Items not in use go into the next BoxRight cell and the sortable list, while in-use
			// items are put directly into their type slot and left out of the list.
			if(DataController.ItemBags[i].isUse == 0)
			{
				// The icon is created at the cell's position; setting the parent afterwards keeps
				// that world position, and localScale is then forced to 1.
				GameObject itemIcon = Instantiate(demoItemuse,BoxRight[count].transform.position,Quaternion.identity);
				itemIcon.transform.parent = BoxRight[count].transform;
				itemIcon.GetComponent<InfoItemController>().SetData(DataController.ItemBags[i].ItemID);
				itemIcon.transform.localScale = new Vector3(1,1,1);
				GameManager.ListAllItem.Add(itemIcon);
				count++;
			}
			else{
				GameObject itemIcon = Instantiate(demoItem);
				itemIcon.GetComponent<ItemInUse>().SetInfo(DataController.ItemBags[i].ItemID);
				itemIcon.transform.parent = BG_item[DataController.ItemBags[i].typeOfItem].transform;
				itemIcon.transform.position = BG_item[DataController.ItemBags[i].typeOfItem].transform.position;
				// Icons in the equipped slots are shown at 1.25 scale, larger than the list icons.
				itemIcon.transform.localScale = new Vector3(1.25f,1.25f,1.25f);
			}
		}
		SapXep();
		// Passing false lets the power display animate if the value differs from _powerOld.
		setTextInfoPlayer(false);
	}
	/// <summary>
	/// Equips item id: creates an in-use icon, reads its type and level data, replaces the icon in
	/// that type's slot and records the item in GameManager's per-slot arrays.
	/// </summary>
	public void InstanceItem(int id)
	{
		GameObject itemIcon = Instantiate(demoItem);
		itemIcon.GetComponent<ItemInUse>().SetInfo(id);
		int types = itemIcon.GetComponent<ItemInUse>().typeOfItem;
		int idWeapon = itemIcon.GetComponent<ItemInUse>().levelID;
		int color = itemIcon.GetComponent<ItemInUse>().colorItem;
		int type = itemIcon.GetComponent<ItemInUse>().typeOfWp;
		if(BG_item[types].transform.childCount > 0)
		{
			Destroy(BG_item[types].transform.GetChild(0).gameObject);
		}
		// Position is set first; assigning the parent afterwards keeps that world position, so the
		// icon sits on the slot.
		itemIcon.transform.position = BG_item[types].transform.position;
		itemIcon.transform.parent = BG_item[types].transform;
		if(types == 0)
		{
			// The weapon id is stored as levelID + 1 because InstanceItemClose writes 0 to mean
			// that no weapon is held.
			GameManager.idWeapon = idWeapon+1;
			GameManager.colorWeapon = color;
			GameManager.typeWeapon = type;
			player.ChangePlayer();
			player1.ChangePlayer();
		}
		GameManager.indexItem[types] = id;
		GameManager.wear[types] = idWeapon;
		GameManager.IndexType[types] = types;
		// Type 5 is the slot that drives the wing visuals on both previews; type 0 drives the body
		// or weapon through ChangePlayer.
		if(types == 5)
		{
			player.ChangeWings();
			player1.ChangeWings();
		}
		SapXep();
		setTextInfoPlayer(false);
	}
	/// <summary>
	/// Unequips: creates a list icon for id, clears slot types in GameManager to -1 (the empty
	/// marker that setTextInfoPlayer skips) and sets isUse back to 0 for the bag entry. The bag
	/// entry is found through the PosInList of the new icon.
	/// </summary>
	public void InstanceItemClose(int id, int types, int way, bool isHas)
	{
		GameObject itemIcon = Instantiate(demoItemuse);
		itemIcon.GetComponent<InfoItemController>().SetData(id);
		if(types == 0)
		{
			GameManager.idWeapon = 0;
			player.ChangePlayer();
			player1.ChangePlayer();
			GameManager.typeWeapon = 0;
		}
		GameManager.indexItem[types] = -1;
		GameManager.wear[types] = -1;

		if(types == 5)
		{
			player.ChangeWings();
			player1.ChangeWings();
		}
		DataController.ItemBags[itemIcon.GetComponent<InfoItemController>().PosInList].isUse = 0;
		// The icon stays only if the current tab shows it: tab 0, or tab types + 1. For example,
		// unequipping a type 2 item keeps its icon on tab 0 or tab 3 and destroys it on any other
		// tab.
		if(typesofSX != types+1 && typesofSX != 0)
		{
			Destroy(itemIcon);
		}
		else{
			GameManager.ListAllItem.Add(itemIcon);
		}
		SapXep();
		// isHas is passed through; when it is true, setTextInfoPlayer updates the stats but leaves
		// the power text and _powerOld as they are.
		setTextInfoPlayer(isHas);
	}
	/// <summary>
	/// Orders ListAllItem with Sort and then moves each icon into BoxRight[i] in that order. It
	/// does not create or remove icons, so the list must already hold what the current tab shows.
	/// </summary>
	public void SapXep()
	{
		GameManager.ListAllItem.Sort(new Sort());
		count = 0;
		for(int i=0;i<GameManager.ListAllItem.Count;i++)
		{
			GameManager.ListAllItem[i].transform.parent = BoxRight[count].transform;
			GameManager.ListAllItem[i].transform.position = BoxRight[count].transform.position;
			count++;
		}
	}
	/// <summary>
	/// Comparer for list icons: colorItem descending, then typeOfItem ascending, then levelID
	/// descending. It reads each object's InfoItemController, so every object in the list must have
	/// one.
	/// </summary>
	class Sort : IComparer<GameObject> {
		int IComparer<GameObject>.Compare(GameObject a, GameObject b)
		{
			int color1 = a.GetComponent<InfoItemController>().colorItem;
			int color2 = b.GetComponent<InfoItemController>().colorItem;
			if(color1 == color2){
				int type1 = a.GetComponent<InfoItemController>().typeOfItem;
				int type2 = b.GetComponent<InfoItemController>().typeOfItem;
				if(type1 == type2)
				{
					int levelId1 = a.GetComponent<InfoItemController>().levelID;
					int levelId2 = b.GetComponent<InfoItemController>().levelID;
						// Here type and color are equal, so the inner CompareTo chain is 0 and the
						// result is the sign of levelId2.CompareTo(levelId1). For example, with a
						// at level 3 and b at level 5 it returns 1, so higher levels come first.
						return levelId2.CompareTo(levelId1).CompareTo(type1.CompareTo(type2).CompareTo(color2.CompareTo(color1)));
				}
				else{
					// Colors are equal, so color2.CompareTo(color1) is 0. The result is the sign
					// of type1.CompareTo(type2), which sorts by type in ascending order.
					return type1.CompareTo(type2).CompareTo(color2.CompareTo(color1));
				}	
			}
			else{
				// Reversed operands give descending color, so a higher colorItem sorts before a
				// lower one.
				return color2.CompareTo(color1);
			}
		}
	}
	/// <summary>
	/// Stamps each bag entry's posList with its current index in ItemBags, then rebuilds the list
	/// for the active tab.
	/// </summary>
	public void SortLayer()
	{
		for(int i=0;i<DataController.ItemBags.Count;i++)
		{
			DataController.ItemBags[i].posList = i;
		}
		SortPosition();
	}
	void OnclickTab(tk2dUIItem uiitem)
	{	
		AudioController.Instance.SoundbuttonAll();
		int index = uiitem.gameObject.GetComponent<IndexController>().index;
		// typesofSX has to be set before tapTab, because SortPosition inside tapTab reads it to
		// choose the filter.
		typesofSX = index;
		tapTab(index);
	}
	/// <summary>
	/// Updates only the tab visuals and rebuilds; it does not set typesofSX, so callers must set it
	/// first.
	/// </summary>
	public void tapTab(int indexTab)
	{
		for(int i=0;i<7;i++)
		{
			if(i == indexTab)
			{
				btnAllTabON[i].SetActive(true);
				btnAllTabOFF[i].SetActive(false);
			}
			else{
				btnAllTabON[i].SetActive(false);
				btnAllTabOFF[i].SetActive(true);
			}
		}
		scroll.Value = 0;
		// SortPosition recreates the filtered icons in bag order, and SapXep then puts them into
		// sorted order.
		SortPosition();
		SapXep();
	}

	void Onclickclose()
	{
		AudioController.Instance.SoundbuttonAll();


		// Leaves the board at the starting scale of the OnEnable pop tween before the panel is
		// hidden.
		Board.transform.localScale = new Vector3(0.1f,0.1f,0.1f);

		this.gameObject.SetActive(false);
	}
	void OnclickChest()
	{
		AudioController.Instance.SoundbuttonAll();
		this.gameObject.SetActive(false);
		SystemShop.SetActive(true);
		// Switches from this panel to the shop and opens shop tab 4; OnclickItem below does the
		// same with tab 3.
		SystemShop.GetComponent<SystemShopController>().OpenTab(4);
	}
	void OnclickItem()
	{
		AudioController.Instance.SoundbuttonAll();
		this.gameObject.SetActive(false);
		SystemShop.SetActive(true);
		SystemShop.GetComponent<SystemShopController>().OpenTab(3);
	}
	/// <summary>
	/// Destroys the current list icons and recreates ListAllItem from ItemBags for the active tab,
	/// taking only entries with isUse == 0. Case 0 takes every such entry, and case n takes entries
	/// with typeOfItem == n - 1. It leaves the order unsorted, so callers follow it with SapXep.
	/// </summary>
	void SortPosition()
	{
		DeleteChild();
		switch (typesofSX)
		{
			case 0:
			{
				GameManager.ListAllItem.Clear();
				count = 0;
				for(int i=0;i<DataController.ItemBags.Count;i++)
				{
					
					if(DataController.ItemBags[i].isUse == 0)
					{
						GameObject itemIcon = Instantiate(demoItemuse,BoxRight[count].transform.position,Quaternion.identity);
						itemIcon.transform.parent = BoxRight[count].transform;
						itemIcon.GetComponent<InfoItemController>().SetData(DataController.ItemBags[i].ItemID);
						GameManager.ListAllItem.Add(itemIcon);
						count++;
					}
				}
				break;
			}
			case 1:
			{
				count = 0;
				GameManager.ListAllItem.Clear();
				for(int i=0;i<DataController.ItemBags.Count;i++)
				{
					if(DataController.ItemBags[i].typeOfItem == 0)
					{
						if(DataController.ItemBags[i].isUse == 0)
						{
							GameObject itemIcon = Instantiate(demoItemuse,BoxRight[count].transform.position,Quaternion.identity);
							itemIcon.transform.parent = BoxRight[count].transform;
							itemIcon.GetComponent<InfoItemController>().SetData(DataController.ItemBags[i].ItemID);
							GameManager.ListAllItem.Add(itemIcon);
							count++;
						}
					}
				}
				break;
			}
			case 2:
			{
				count = 0;
				GameManager.ListAllItem.Clear();
				for(int i=0;i<DataController.ItemBags.Count;i++)
				{
					if(DataController.ItemBags[i].typeOfItem == 1)
					{
						if(DataController.ItemBags[i].isUse == 0)
						{
							GameObject itemIcon = Instantiate(demoItemuse,BoxRight[count].transform.position,Quaternion.identity);
							itemIcon.transform.parent = BoxRight[count].transform;
							itemIcon.GetComponent<InfoItemController>().SetData(DataController.ItemBags[i].ItemID);
							GameManager.ListAllItem.Add(itemIcon);
							count++;
						}
					}
				}
				break;
			}
			case 3:
			{
				count = 0;
				GameManager.ListAllItem.Clear();
				for(int i=0;i<DataController.ItemBags.Count;i++)
				{
					if(DataController.ItemBags[i].typeOfItem == 2)
					{
						if(DataController.ItemBags[i].isUse == 0)
						{
							GameObject itemIcon = Instantiate(demoItemuse,BoxRight[count].transform.position,Quaternion.identity);
							itemIcon.transform.parent = BoxRight[count].transform;
							itemIcon.GetComponent<InfoItemController>().SetData(DataController.ItemBags[i].ItemID);
							GameManager.ListAllItem.Add(itemIcon);
							count++;
						}
					}
				}
				break;
			}
			case 4:
			{
				count = 0;
				GameManager.ListAllItem.Clear();
				for(int i=0;i<DataController.ItemBags.Count;i++)
				{
					if(DataController.ItemBags[i].typeOfItem == 3)
					{
					if(DataController.ItemBags[i].isUse == 0)
						{
							GameObject itemIcon = Instantiate(demoItemuse,BoxRight[count].transform.position,Quaternion.identity);
							itemIcon.transform.parent = BoxRight[count].transform;
							itemIcon.GetComponent<InfoItemController>().SetData(DataController.ItemBags[i].ItemID);
							GameManager.ListAllItem.Add(itemIcon);
							count++;
						}
					}
				}
				break;
			}
			case 5:
			{
				count = 0;
				GameManager.ListAllItem.Clear();
				for(int i=0;i<DataController.ItemBags.Count;i++)
				{
					if(DataController.ItemBags[i].typeOfItem == 4)
					{
						if(DataController.ItemBags[i].isUse == 0)
						{
							GameObject itemIcon = Instantiate(demoItemuse,BoxRight[count].transform.position,Quaternion.identity);
							itemIcon.transform.parent = BoxRight[count].transform;
							itemIcon.GetComponent<InfoItemController>().SetData(DataController.ItemBags[i].ItemID);
							GameManager.ListAllItem.Add(itemIcon);
							count++;
						}
					}
				}				
				break;
			}
			case 6:
			{
				count = 0;
				GameManager.ListAllItem.Clear();
				for(int i=0;i<DataController.ItemBags.Count;i++)
				{
					if(DataController.ItemBags[i].typeOfItem == 5)
					{
						if(DataController.ItemBags[i].isUse == 0)
						{
							GameObject itemIcon = Instantiate(demoItemuse,BoxRight[count].transform.position,Quaternion.identity);
							itemIcon.transform.parent = BoxRight[count].transform;
							itemIcon.GetComponent<InfoItemController>().SetData(DataController.ItemBags[i].ItemID);
							GameManager.ListAllItem.Add(itemIcon);
							count++;
						}
					}
				}				
				break;
			}
		}
	}

	/// <summary>
	/// Destroys only the first child of each BoxRight cell, which is enough while each cell holds a
	/// single icon.
	/// </summary>
	void DeleteChild()
	{
		for(int i=0;i<BoxRight.Length;i++)
		{
			if(BoxRight[i].transform.childCount>0)
			{
				Destroy(BoxRight[i].transform.GetChild(0).gameObject);
			}
		}
	}
	/// <summary>
	/// Static, so the values persist across panel instances and openings. _powerOld is the last
	/// settled power shown, and 0 means no power has been shown yet.
	/// </summary>
	public static int _power;
	public static int _powerOld;
	public tk2dTextMesh _txtPower;
	public GameObject _arrow;
	/// <summary>
	/// The running power count-up or count-down tween, kept so a new change can complete it or kill
	/// it.
	/// </summary>
	Tween _tween;
	/// <summary>
	/// Adds set bonuses. dem[i] is the number of slots 1 to 4 wearing value i, and counts 2, 3 and
	/// 4 each give a tier; counts 0 and 1 add nothing. Each tier lists its full total rather than
	/// building on the lower tiers. For example, dem[2] == 3 adds 100 attack and 500 hp, not 200
	/// attack. It must run after dem is filled and after the flat and percent fields are reset, and
	/// before the percentages are applied to the base stats.
	/// </summary>
	void Tinh()
	{
		
		for(int i=0;i<dem.Length;i++)
		{
			switch (i)
			{
				case 0:
				{
					switch (dem[0])
					{
						case 2:
						{
							IncreasehpPlayer += 200;
							break;
						}
						case 3:
						{
							IncreasehpPlayer += 200;
							IncreasearmorPlayer += 15;
							break;
						}
						case 4:
						{
							IncreasearmorPlayer += 15;
							IncreasehpPlayer += 500;
							break;
						}
					}
					break;
				}
				case 1:
				{
					switch (dem[1])
					{
						case 2:
						{
							IncreasehpPlayer += 500;
							break;
						}
						case 3:
						{
							IncreasehpPlayer += 500;
							IncreasearmorPlayer += 20;
							break;
						}
						case 4:
						{
							IncreasehpPlayer += 500;
							IncreasearmorPlayer += 45;
							break;
						}
					}
					break;
				}
				case 2:
				{
						switch (dem[2])
						{
							case 2:
							{
								IncreaseattackPlayer += 100;
								break;
							}
							case 3:
							{
								IncreaseattackPlayer += 100;
								IncreasehpPlayer += 500;
								break;
							}
							case 4:
							{
								IncreaseattackPlayer += 100;
								IncreasehpPlayer += 1500;
								break;
							}
						}
					break;
				}
				case 3:
				{
						switch (dem[3])
						{
							case 2:
							{
								IncreaseattackPlayer += 150;
								break;
							}
							case 3:
							{
								IncreaseattackPlayer += 150;
								IncreasehpPlayer += 1500;
								break;
							}
							case 4:
							{
								IncreaseattackPlayer += 150;
								IncreasehpPlayer += 1500;
								percentcoinDrop += 20;
								break;
							}
						}
					break;
				}
				case 4:
				{
						switch (dem[4])
						{
							case 2:
							{
								IncreasearmorPlayer += 30;
								break;
							}
							case 3:
							{
								IncreasearmorPlayer += 80;
								break;
							}
							case 4:
							{
								IncreasearmorPlayer += 80;
								IncreasehpPlayer += 2500;
								break;
							}
						}
					break;
				}
				case 5:
				{
						switch (dem[5])
						{
							case 2:
							{
								IncreaseattackPlayer += 200;
								break;
							}
							case 3:
							{
								IncreaseattackPlayer += 500;
								break;
							}
							case 4:
							{
								IncreaseattackPlayer += 500;
								percentCrit += 5;
								break;
							}
						}
					break;
				}
				case 6:
				{
						switch (dem[6])
						{
							case 2:
							{
								IncreasehpPlayer += 3000;
								break;
							}
							case 3:
							{
								IncreasehpPlayer += 3000;
								IncreaseattackPlayer += 400;
								break;
							}
							case 4:
							{
								IncreasehpPlayer += 3000;
								IncreaseattackPlayer += 400;
								percentlifeSteal += 2;
								break;
							}
						}
					break;
				}
				case 7:
				{
						switch (dem[7])
						{
							case 2:
							{
								IncreaseattackPlayer += 500;
								break;
							}
							case 3:
							{
								IncreaseattackPlayer += 500;
								percentCrit += 5;
								break;
							}
							case 4:
							{
								IncreaseattackPlayer += 500;
								percentCrit += 13;
								break;
							}
						}
					break;
				}
				case 8:
				{
						switch (dem[8])
						{
							case 2:
							{
								IncreasearmorPlayer += 100;
								break;
							}
							case 3:
							{
								IncreasearmorPlayer += 100;
								IncreaseattackPlayer += 600;
								break;
							}
							case 4:
							{
								IncreasearmorPlayer += 100;
								IncreaseattackPlayer += 600;
								IncreasehpPlayer += 5000;
								break;
							}
						}
					break;
				}
				case 9:
				{
						switch (dem[9])
						{
							case 2:
							{
								IncreasehpPlayer += 6000;
								break;
							}
							case 3:
							{
								IncreasehpPlayer += 6000;
								IncreasearmorPlayer += 150;
								break;
							}
							case 4:
							{
								IncreasehpPlayer += 6000;
								IncreasearmorPlayer += 150;
								percentcoinDrop += 50;
								break;
							}
						}
					break;
				}
				case 10:
				{
						switch (dem[10])
						{
							case 2:
							{
								IncreaseattackPlayer += 800;
								break;
							}
							case 3:
							{
								IncreaseattackPlayer += 1800;
								break;
							}
							case 4:
							{
								IncreaseattackPlayer += 3300;
								break;
							}
						}
					break;
				}
				case 11:
				{
						switch (dem[11])
						{
							case 2:
							{
								IncreasearmorPlayer += 250;
								break;
							}
							case 3:
							{
								IncreasearmorPlayer += 250;
								IncreasehpPlayer += 9000;
								break;
							}
							case 4:
							{
								IncreasearmorPlayer += 250;
								IncreasehpPlayer += 9000;
								percentlifeSteal += 3;
								break;
							}
						}
					break;
				}
				case 12:
				{
						switch (dem[12])
						{
							case 2:
							{
								IncreaseattackPlayer += 4000;
								break;
							}
							case 3:
							{
								IncreaseattackPlayer += 4000;
								IncreasehpPlayer += 15000;
								break;
							}
							case 4:
							{
								IncreaseattackPlayer += 4000;
								IncreasehpPlayer += 15000;
								percentlifeSteal += 4;
								break;
							}
						}
					break;
				}
				case 13:
				{
						switch (dem[13])
						{
							case 2:
							{
								IncreasehpPlayer += 20000;
								break;
							}
							case 3:
							{
								IncreasehpPlayer += 45000;
								break;
							}
							case 4:
							{
								IncreasehpPlayer += 45000;
								percentlifeSteal += 5;
								break;
							}
						}
					break;
				}
				case 14:
				{
						switch (dem[14])
						{
							case 2:
							{
								IncreaseattackPlayer += 10000;
								break;
							}
							case 3:
							{
								IncreaseattackPlayer += 10000;
								IncreasehpPlayer += 40000;
								break;
							}
							case 4:
							{
								IncreaseattackPlayer += 10000;
								IncreasehpPlayer += 40000;
								percentlifeSteal += 5;
								break;
							}
						}
					break;
				}
				case 15:
				{
						switch (dem[15])
						{
							case 2:
							{
								IncreasearmorPlayer += 1000;
								break;
							}
							case 3:
							{
								IncreasearmorPlayer += 1000;
								IncreaseattackPlayer += 20000;
								break;
							}
							case 4:
							{
								IncreasearmorPlayer += 1000;
								IncreaseattackPlayer += 20000;
								percentlifeSteal += 6;
								break;
							}
						}
					break;
				}
				case 16:
				{
						switch (dem[16])
						{
							case 2:
							{
								IncreasehpPlayer += 100000;
								break;
							}
							case 3:
							{
								IncreasehpPlayer += 100000;
								IncreaseattackPlayer += 30000;
								break;
							}
							case 4:
							{
								IncreasehpPlayer += 100000;
								IncreaseattackPlayer += 30000;
								percentlifeSteal += 6;
								break;
							}
						}
					break;
				}
			}

		}

	}

	/// <summary>
	/// One counter per wear value from 0 to 16; a wear value outside that range, including -1, is
	/// never counted.
	/// </summary>
	int[] dem =  new int[17];
	public GameObject[] _effectSet;
	/// <summary>
	/// Recomputes all stats from scratch. The steps are: reset the fields, sum the equipped items,
	/// count set pieces, apply Tinh, compute base values from level, add pet percentages, then
	/// publish the results and animate the power.
	/// </summary>
	public void setTextInfoPlayer(bool isHas)
	{
		hpPlayer = 0;
		attackPlayer = 0;
		armorPlayer = 0;
		critPlayer = 0;
		percentHp = 0;
		percentAttack = 0;
		percentCrit = 0;
		percentlifeSteal = 0;
		percentreturndame = 0;
		percentcoinDrop = 0;
		percentEXP = 0;
		percentArmor = 0;
		IncreaseattackPlayer = 0;
		IncreasehpPlayer = 0;
		IncreasearmorPlayer = 0;
		for(int i=0;i<dem.Length;++i)
		{
			dem[i] = 0;
		}
		// Slots 0 to 5 are read, and -1 marks an empty slot.
		for(int i=0;i<6;i++)
		{
			if(GameManager.indexItem[i] != -1)
			{
				
				itemAll = DataController.GetListItemByID(GameManager.indexItem[i]);
				hpPlayer += itemAll.Information.hp;
				attackPlayer += itemAll.Information.attack;
				armorPlayer += itemAll.Information.armor;
				critPlayer += itemAll.Information.crit;
				IncreaseItemJewel[0] = itemAll.Information.Increase1;
				IncreaseItemJewel[1] = itemAll.Information.Increase2;
				IncreaseItemJewel[2] = itemAll.Information.Increase3;
				typeItemJewel[0] = itemAll.Information.typejewel1;
				typeItemJewel[1] = itemAll.Information.typejewel2;
				typeItemJewel[2] = itemAll.Information.typejewel3;
				ItemJewel[0] = itemAll.Information.jewel1;
				ItemJewel[1] = itemAll.Information.jewel2;
				ItemJewel[2] = itemAll.Information.jewel3;
				// A socket counts only when its jewel id is non-zero. typejewel values 0 to 3 map
				// to hp, attack, armor and crit percent, and any other value is ignored.
				for(int j=0;j<3;j++)
				{	
					if(ItemJewel[j] != 0)
					{
						switch (typeItemJewel[j])
						{
							case 0:
							{
								percentHp += IncreaseItemJewel[j];
								break;
							}
							case 1:
							{
								percentAttack += IncreaseItemJewel[j];
								break;
							}
							case 2:
							{
								percentArmor += IncreaseItemJewel[j];
								break;
							}
							case 3:
							{
								percentCrit += IncreaseItemJewel[j];
								break;
							}
						}
					}
				}
				// The mapping differs from the jewels: here 2 is crit and 3 is armor, and values 4
				// to 7 feed return damage, coin drop, EXP and life steal.
				switch (itemAll.Information.numberSpecial)
				{
					case 0:
					{
						percentHp += itemAll.Information.percentSpecial;
						break;
					}
					case 1:
					{
						percentAttack += itemAll.Information.percentSpecial;
						break;
					}
					case 2:
					{
						percentCrit += itemAll.Information.percentSpecial;
						break;
					}
					case 3:
					{
						percentArmor += itemAll.Information.percentSpecial;
						break;
					}
					case 4:
					{
						percentreturndame += itemAll.Information.percentSpecial;
						break;
					}
					case 5:
					{
						percentcoinDrop += itemAll.Information.percentSpecial;
						break;
					}
					case 6:
					{
						percentEXP += itemAll.Information.percentSpecial;
						break;
					}
					case 7:
					{
						percentlifeSteal += itemAll.Information.percentSpecial;
						break;
					}
				}
			}
		}

		// Only slots 1 to 4 count toward sets. For example, wear[1..4] = 7, 7, 7, 2 gives dem[7] =
		// 3 and dem[2] = 1.
		for(int i=0;i< dem.Length;i++)
		{
			if (i == GameManager.wear[1])
			{
				dem[i] += 1;
			}
			if (i == GameManager.wear[2])
			{
				dem[i] += 1;
			}
			if (i == GameManager.wear[3])
			{
				dem[i] += 1;
			}
			if (i == GameManager.wear[4])
			{
				dem[i] += 1;
			}
		}
		// The set effect needs a count of 4, so all four counted slots must share one wear value.
		_isFull = false;
		for (int i = 0; i < dem.Length; i++)
		{
			if (dem[i] > 3)
			{
				_isFull = true;
				break;
			}
		}
		if (_isFull)
		{
			_effectSet[0].SetActive(true);
			_effectSet[1].SetActive(true);
		}else
		{
			_effectSet[0].SetActive(false);
			_effectSet[1].SetActive(false);
		}
		
		Tinh();
		// Base hp from level plus item hp, with the item hp cast to int first. At level 10 with
		// 300 item hp this gives 300 + 5420 + 1576 = 7296.
		currenthpPlayer = (int)hpPlayer + (int)GameManager.lvPlayer*542 + 1576;
		// arraydamagePlayer is indexed by level - 1, so lvPlayer must be at least 1 and must not
		// exceed the array length.
		currentattackPlayer = attackPlayer + GameManager.arraydamagePlayer[(int)GameManager.lvPlayer -1];
		currentarmorPlayer = armorPlayer + 11 + 4*(int)GameManager.lvPlayer;

		// The no-pet values are taken before the pet percentages are added below. The integer
		// division truncates: 1000 * 15 / 100 = 150.
		int damageNoPet  = IncreaseattackPlayer + currentattackPlayer*percentAttack/100;
		float hpNoPet = IncreasehpPlayer + (int)(percentHp*currenthpPlayer/100);

		// Pet 0 raises percent hp and pet 1 raises percent attack, using the IncreasePet row for
		// that pet's current level; level 0 adds nothing.
		if(GameManager.levelPets[0] > 0)
		{
			percentHp += GameManager.IncreasePet[0][GameManager.levelPets[0]];

		}
		if(GameManager.levelPets[1] > 0)
		{
			percentAttack += GameManager.IncreasePet[1][GameManager.levelPets[1]];

		}

		// The final bonus is the flat set bonus plus a percentage of the base value. For example,
		// base attack 1000 with 20% and a 100 flat bonus gives 100 + 200 = 300.
		IncreaseattackPlayer = IncreaseattackPlayer + currentattackPlayer*percentAttack/100;
		IncreasehpPlayer = IncreasehpPlayer + (int)(percentHp*currenthpPlayer/100);

		// Armor has no pet term, so only jewel, special and set percentages apply to it.
		IncreasearmorPlayer = IncreasearmorPlayer + currentarmorPlayer*percentArmor/100;

		TexhMeshInfoPlayer[0].text = currenthpPlayer+"";
		TexhMeshInfoPlayer[0].Commit();

		TexhMeshInfoPlayer[1].text = currentattackPlayer+"";
		TexhMeshInfoPlayer[1].Commit();

		TexhMeshInfoPlayer[2].text = currentarmorPlayer+"";
		TexhMeshInfoPlayer[2].Commit();
		// Base crit is shown without the bonus percent, which appears separately at index 7.
		TexhMeshInfoPlayer[3].text = critPlayer+" %";
		TexhMeshInfoPlayer[3].Commit();
		TexhMeshInfoPlayer[4].text = "+"+ IncreasehpPlayer;
		TexhMeshInfoPlayer[4].Commit();

		TexhMeshInfoPlayer[5].text = "+"+IncreaseattackPlayer;
		TexhMeshInfoPlayer[5].Commit();

		TexhMeshInfoPlayer[6].text = "+"+IncreasearmorPlayer;
		TexhMeshInfoPlayer[6].Commit();

		TexhMeshInfoPlayer[7].text = "+"+percentCrit+" %";
		TexhMeshInfoPlayer[7].Commit();

		// Published totals are base plus bonus; the NoPet variants leave the pet percentages out.
		GameManager.HpPlayer = currenthpPlayer + IncreasehpPlayer;
		GameManager.HpPlayerNoPet = currenthpPlayer + hpNoPet;
		GameManager.DamagePlayerNoPet = currentattackPlayer +damageNoPet;
		GameManager.DamagePlayer = currentattackPlayer + IncreaseattackPlayer;
		GameManager.ArmorPlayer = currentarmorPlayer + IncreasearmorPlayer;

		GameManager.CritPlayer = critPlayer+ percentCrit;
		GameManager.BonusCoinDrop = percentcoinDrop;
		GameManager.BonusExp = percentEXP;
		GameManager.BonusReturnDame = percentreturndame;
		GameManager.BonusLifesteal = percentlifeSteal;
		// Power = hp / 10 + damage * 3 + armor + crit * 100, with the hp and damage terms
		// truncated to int. For example, 10000 hp, 2000 damage, 100 armor and 5 crit give 1000 +
		// 6000 + 100 + 500 = 7600.
		_power = (int)((int)((float)GameManager.HpPlayer/10)+(int)GameManager.DamagePlayer*3+(int)GameManager.ArmorPlayer+(float)GameManager.CritPlayer*100);


		// submit it to Game Service leaderboard

		 UnityEngine.Social.ReportScore (_power, "YOUR_LEADERBOARD_ID", (bool success) => {
		});



		// On the first computation the power is shown directly with no arrow or tween, and that
		// value becomes the baseline for later changes.
		if (_powerOld == 0)
		{
			_powerOld = _power;
			_txtPower.text = _power+"";
			return;
		}
		// With isHas true, nothing below runs, so the text and _powerOld keep their earlier
		// values.
		if(!isHas){
			if (_power > _powerOld)
			{
				_arrow.SetActive(true);
				_arrow.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0,"up",true);
				// Completing a running tween jumps its text to the end value and runs its
				// OnComplete, which hides the arrow and writes _powerOld before the new tween
				// reads it.
				if (_tween != null && _tween.IsPlaying())
				{
					_tween.Complete();
					_arrow.SetActive(false);
				}
				_arrow.SetActive(true);
				// Counts the text from _powerOld to _power over 2 seconds, truncating each step to
				// int; when it finishes it hides the arrow and stores _power as the new baseline.
				_tween = DOTween.To(v => { _txtPower.text = (int)v+""; }, _powerOld, _power, 2).OnComplete(() =>
				{
					_arrow.SetActive(false);
					_powerOld = _power;
				});
			}else if (_power < _powerOld)
			{
				_arrow.SetActive(true);
				// Same flow as the increase branch, but it plays the "down" animation.
				_arrow.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0,"down",true);
				if (_tween != null && _tween.IsPlaying())
				{
					_tween.Complete();
					_arrow.SetActive(false);
				}
				_arrow.SetActive(true);
				_tween = DOTween.To(v => { _txtPower.text = (int)v+""; }, _powerOld, _power, 2).OnComplete(() =>
				{
					_arrow.SetActive(false);
					_powerOld = _power;
				});
			}else if (_power == _powerOld)
			{
				// Kill stops the tween without running its OnComplete, so the text is set directly
				// here.
				if (_tween != null)
					_tween.Kill();
				_arrow.SetActive(false);
				_txtPower.text = _power+"";
				return;
			}
		}
	}
	/// <summary>
	/// Logs whether a score report succeeded.
	/// </summary>
	void HighScoreCheck (bool result)
	   
	{
	   	if (result)
	                Debug.Log("score submission successful");
	        else
	                Debug.Log("score submission failed");
	}
}
