using UnityEngine;

/// <summary>
/// Details dialog for one gem (the object tagged "InfoJewel"). typeOfClick says where the gem was
/// tapped: 0 in the bag list (it can be sold), 1 in a slot of the selected item, 2 in a merge box
/// (both can be taken out). Like DialogInfomationItem it is hidden by OnTap, not destroyed.
/// </summary>
public class DialogJewelController : MonoBehaviour {

    public int typeOfClick;
    public int IdPos;
    public GameObject IconItem;
    public SystemUpgradeController sysUP;
    public tk2dSprite spriteItem;
    public tk2dTextMesh textMeshName;
    public tk2dTextMesh textMeshLevel;
    public tk2dTextMesh textMeshIncrease;
    public tk2dTextMesh textMeshPrice;
    public GameObject btnSell;
    public GameObject btnTakeOut;

    private InfoJewel Jewels;
    private string[] IncreaseL = { "Health", "Damage", "Armor", "Crit" };
    private string[] IncreaseLVN = { "Máu", "Sát thương", "Giáp", "Chí mạng" };

    public void GetInfoItemShop(int id)
    {
        Jewels = DataController.GetJewelByID(id);
        spriteItem.SetSprite(GameManager.nameJewel[Jewels.typeOfItem][Jewels.leveJewel - 1]);
        textMeshName.text = Jewels.nameJewel;
        textMeshName.Commit();
        textMeshLevel.text = "Lv " + Jewels.leveJewel;
        textMeshLevel.Commit();
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            textMeshIncrease.text = "+" + Jewels.increase + "% " + IncreaseLVN[Jewels.typeOfItem];
        }
        else
        {
            textMeshIncrease.text = "+" + Jewels.increase + "% " + IncreaseL[Jewels.typeOfItem];
        }
        textMeshIncrease.Commit();
        textMeshPrice.text = Jewels.priceSell.ToString();
        textMeshPrice.Commit();
        btnSell.SetActive(typeOfClick == 0);
        btnTakeOut.SetActive(typeOfClick != 0);
    }

    void OnclickSell()
    {
        AudioController.Instance.SoundSellItem();
        GameManager.totalCoin += Jewels.priceSell;
        DataController.JewelBags.Remove(Jewels);
        Destroy(IconItem);
        SystemJewel systemJewel = sysUP.systemJewel.GetComponent<SystemJewel>();
        // Staged gems are kept by their place in JewelBags, which the sale shifts, so the merge
        // boxes or the item's slots are emptied and redrawn with the list.
        if (GameManager.IdtabUpgrade == 2)
        {
            ClearJoin();
        }
        systemJewel.SortPos();
        if (GameManager.IdtabUpgrade == 1 && GameManager.idItem != -1)
        {
            sysUP.SetBoxJewel();
        }
        else
        {
            systemJewel.Instance();
        }
        OnTap();
    }

    void OnclickTakeOut()
    {
        AudioController.Instance.SoundbuttonAll();
        if (typeOfClick == 1)
        {
            Jewels.isUse = 0;
            sysUP.SetDataItem(IdPos);
            sysUP.systemJewel.GetComponent<SystemJewel>().InstanceAnDelete();
        }
        else
        {
            ClearJoin();
            sysUP.systemJewel.GetComponent<SystemJewel>().Instance();
        }
        OnTap();
    }

    /// <summary>
    /// Empties both merge boxes and reopens them for drops, as tab 2 of OnClickTapUpandCraft does.
    /// </summary>
    private void ClearJoin()
    {
        for (int i = 0; i < 2; i++)
        {
            if (sysUP.BoxItemJoinRight[i].transform.childCount > 0)
            {
                Destroy(sysUP.BoxItemJoinRight[i].transform.GetChild(0).gameObject);
            }
            GameManager.IdjewelJoin[i] = -1;
            GameManager.typeJoinJewel[i] = -1;
            GameManager.levelJoinJewel[i] = -1;
            GameManager.IdJewelss[i] = 0;
            sysUP.BoxItemJoinRight[i].GetComponent<Collider2D>().enabled = true;
        }
    }

    void OnTap()
    {
        gameObject.transform.position = new Vector3(0, 10, -1);
    }
}
