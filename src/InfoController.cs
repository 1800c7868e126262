/*
 * Holds inspector-assigned references only, with no behavior: item background objects, weapon,
 * head, armor, Shower, hand and leg arrays each paired with a Close array, and the InfoPlayer
 * controller.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InfoController : MonoBehaviour
{
    public GameObject[] BG_item;
    public GameObject[] BG_item_notHave;

    public GameObject[] Weapon;
    public GameObject[] WeaponClose;
    public GameObject[] Head;
    public GameObject[] HeadClose;
    public GameObject[] Armor;
    public GameObject[] ArmorClose;
    public GameObject[] Shower;
    public GameObject[] ShowerClose;
    public GameObject[] Hand;
    public GameObject[] HandClose;
    public GameObject[] Leg;
    public GameObject[] LegClose;
    public InfoPlayerController InfoPlayer;
}
