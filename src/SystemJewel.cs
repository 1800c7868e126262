/*
 * Shows the jewels from DataController.JewelBags whose isUse is 0 in the slot grid BoxRight, keeps
 * them in GameManager.ListJewels and reorders them by type and level. Instance and Instance1
 * destroy what the slots hold, create a jewel for each listed bag entry in the next free slot,
 * then call SapXep to sort and re-place them. InstanceJoin first sets isUse to 2 on the entries
 * indexed by GameManager.IdjewelJoin, so Instance1 leaves them out, and Instance1 resets them to 0
 * afterwards. The count field is shared by placement and SapXep, and both reset it before use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SystemJewel : MonoBehaviour
{
    public GameObject[] BoxRight;
    int count;
    public GameObject Jewel;
    public GameObject[] boxJewels;
    public SystemUpgradeController sysUP;
    /// <summary>
    /// Sorts ListJewels, then moves each jewel in sorted order into the next slot. Because count
    /// restarts at 0, the jewel at sorted index i ends up parented to and positioned on
    /// BoxRight[i].
    /// </summary>
    public void SapXep()
    {
        GameManager.ListJewels.Sort(new Sort());
        count = 0;
        for (int i = 0; i < GameManager.ListJewels.Count; i++)
        {
            GameManager.ListJewels[i].transform.parent = BoxRight[count].transform;
            GameManager.ListJewels[i].transform.position = BoxRight[count].transform.position;
            count++;
        }


    }
    /// <summary>
    /// Puts higher typeOfItem first and, within the same type, higher level first.
    /// </summary>
    private class Sort : IComparer<GameObject>
    {

        int IComparer<GameObject>.Compare(GameObject a, GameObject b)
        {
            int jewelA = a.GetComponent<JewelController>().typeOfItem;
            int jewelB = b.GetComponent<JewelController>().typeOfItem;
            if (jewelA == jewelB)
            {
                int levelA = a.GetComponent<JewelController>().level;
                int levelB = b.GetComponent<JewelController>().level;
                // Here the types are equal, so jewelB.CompareTo(jewelA) is 0 and the result is the
                // sign of levelB.CompareTo(levelA). For levels 5 and 2 that is -1, so the level 5
                // jewel comes first.
                return levelB.CompareTo(levelA).CompareTo(jewelB.CompareTo(jewelA));
            }
            else
            {
                return jewelB.CompareTo(jewelA);
            }


        }
    }
    public void Instance()
    {

        // The list is cleared first so that none of the objects destroyed below stay in it.
        GameManager.ListJewels.Clear();
        count = 0;
        for (int t = 0; t < BoxRight.Length; t++)
        {
            // Only the first child of each slot is removed. Unity's Destroy takes effect at the
            // end of the frame, so the old jewel is still a child while the new ones are added.
            if (BoxRight[t].transform.childCount > 0)
            {
                Destroy(BoxRight[t].transform.GetChild(0).gameObject);
            }
        }

        // Clears any isUse 2 marks left by a join, so those jewels are listed again.
        for (int j = 0; j < DataController.JewelBags.Count; j++)
        {
            if (DataController.JewelBags[j].isUse == 2)
            {
                DataController.JewelBags[j].isUse = 0;
            }
        }
        // lay tat ca item trong TBag trừ item đang được sử dụng ra để hiển thị lên bảng select

        for (int i = 0; i < DataController.JewelBags.Count; i++)
        {
            if (DataController.JewelBags[i].isUse == 0)
            {
                // count advances only for listed entries, so the slots fill without gaps in bag
                // order until SapXep reorders them.
                GameObject jewel = Instantiate(Jewel, BoxRight[count].transform.position, Quaternion.identity);
                jewel.transform.parent = BoxRight[count].transform;
                jewel.GetComponent<JewelController>().SetData(DataController.JewelBags[i].ItemID);
                jewel.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                GameManager.ListJewels.Add(jewel);
                count++;
            }
        }
        SapXep();
    }
    public void InstanceAnDelete()
    {
        SortPos();
        sysUP.SetBoxJewel();
    }
    /// <summary>
    /// Renumbers posInList to match each entry's current index. For example, after the entry at
    /// index 2 of 5 is removed, the entries that were at 3 and 4 get 2 and 3.
    /// </summary>
    public void SortPos()
    {
        for (int i = 0; i < DataController.JewelBags.Count; i++)
        {
            DataController.JewelBags[i].posInList = i;
        }
    }
    public void InstanceJoin()
    {
        // An IdjewelJoin value of -1 marks an empty entry. Any other value is an index into
        // JewelBags, and that jewel is hidden from the list built next.
        for (int i = 0; i < GameManager.IdjewelJoin.Length; i++)
        {
            if (GameManager.IdjewelJoin[i] != -1)
            {
                DataController.JewelBags[GameManager.IdjewelJoin[i]].isUse = 2;
            }


        }
        Instance1();
    }
    public void Instance1()
    {

        GameManager.ListJewels.Clear();
        count = 0;
        for (int t = 0; t < BoxRight.Length; t++)
        {
            if (BoxRight[t].transform.childCount > 0)
            {
                Destroy(BoxRight[t].transform.GetChild(0).gameObject);
            }
        }

        for (int i = 0; i < DataController.JewelBags.Count; i++)
        {
            if (DataController.JewelBags[i].isUse == 0)
            {
                GameObject jewel = Instantiate(Jewel, BoxRight[count].transform.position, Quaternion.identity);
                jewel.transform.parent = BoxRight[count].transform;
                jewel.GetComponent<JewelController>().SetData(DataController.JewelBags[i].ItemID);
                jewel.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                GameManager.ListJewels.Add(jewel);
                count++;
            }
        }
        SapXep();
        // The isUse 2 marks are removed only after the list is built, so the hiding affects this
        // rebuild alone.
        for (int j = 0; j < DataController.JewelBags.Count; j++)
        {
            if (DataController.JewelBags[j].isUse == 2)
            {
                DataController.JewelBags[j].isUse = 0;
            }
        }
    }

    public void GEM()
    {
        sysUP.SetPrice();
    }
}
