using System;
using UnityEngine;

/// <summary>
/// Drag and drop of a bag gem on the upgrade screen (the object tagged "BoxItem"). JewelController
/// fills the fields. A drop on an item slot of the gem's type stages it for Craft, a drop on a
/// merge box stages it for the merge; anywhere else the gem goes back where it was.
/// </summary>
public class DragJewels : MonoBehaviour {

    public int type;
    public int IDjewel;
    public int postInL;
    public int IncreaseL;
    public int levelJewel;

    private SystemUpgradeController sysUP;
    private Transform startParent;
    private Vector3 startPos;
    private GameObject target;

    void Start()
    {
        sysUP = GameObject.FindGameObjectWithTag("BoxItem").GetComponent<SystemUpgradeController>();
    }

    void OnMouseDown()
    {
        startParent = transform.parent;
        startPos = transform.position;
        target = null;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<IndexJewels>() != null || Array.IndexOf(sysUP.BoxItemJoinRight, other.gameObject) != -1)
        {
            target = other.gameObject;
        }
    }

    void OnMouseUp()
    {
        int slot = Array.IndexOf(sysUP.boxJewels, target);
        int box = Array.IndexOf(sysUP.BoxItemJoinRight, target);
        bool toSlot = slot != -1 && target.GetComponent<IndexJewels>().indexType == type;
        if (toSlot || box != -1)
        {
            Unstage();
        }
        if (toSlot)
        {
            GameManager.IndexposCraft[slot] = slot;
            GameManager.IdjewelCraft[slot] = postInL;
            GameManager.IncreaseCraft[slot] = IncreaseL;
            GameManager.IdJewelss[slot] = IDjewel;
            // A filled slot takes no other gem, as SetBoxJewel leaves it.
            target.GetComponent<Collider2D>().enabled = false;
            transform.parent = target.transform;
            transform.position = target.transform.position;
        }
        else if (box != -1)
        {
            GameManager.IdjewelJoin[box] = postInL;
            GameManager.typeJoinJewel[box] = type;
            GameManager.levelJoinJewel[box] = levelJewel;
            GameManager.IdJewelss[box] = IDjewel;
            // In the box the gem shows as the screen's gem icon, whose tap offers to take it out (click 2).
            GameObject icon = Instantiate(sysUP.jewel, target.transform.position, Quaternion.identity);
            icon.GetComponent<JewelEquiped>().SetData(IDjewel);
            icon.GetComponent<JewelEquiped>().IndexPos = box;
            icon.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "OnclickJewelJoin";
            icon.transform.parent = target.transform;
            Destroy(gameObject);
            SystemJewel systemJewel = sysUP.systemJewel.GetComponent<SystemJewel>();
            systemJewel.InstanceJoin();
            sysUP.SetBoxJoin();
            systemJewel.GEM();
        }
        else
        {
            transform.parent = startParent;
            transform.position = startPos;
        }
        target = null;
    }

    /// <summary>
    /// A gem that leaves the slot it was staged on is no longer staged there, and the slot takes a
    /// gem again, as an empty slot does.
    /// </summary>
    void Unstage()
    {
        int old = Array.IndexOf(sysUP.boxJewels, startParent.gameObject);
        if (old != -1)
        {
            GameManager.IndexposCraft[old] = -1;
            GameManager.IdjewelCraft[old] = -1;
            GameManager.IncreaseCraft[old] = 0;
            GameManager.IdJewelss[old] = 0;
            sysUP.boxJewels[old].GetComponent<Collider2D>().enabled = true;
        }
    }
}
