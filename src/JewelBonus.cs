/*
 * Spawns a bonus jewel: Start rolls its increase for typeOfItem, shows its sprite and coloured
 * name, then records it in DataController.JewelBags. The roll must come before AddJewelsToList,
 * which passes randomIncrease into the new record.
 */
using UnityEngine;

public class JewelBonus : MonoBehaviour {

    public int typeOfItem;
    public tk2dSprite spriteItem;
    private InfoJewel Jewels;
    /// <summary>
    /// colorLight and nameJewel are indexed by typeOfItem, so only types 0 to 3 work.
    /// </summary>
    private Color[] colorLight = {new Color(1,0,0,1),new Color(0.3f,1,0,1),new Color(0,0.8f,1,1),new Color(1,1,0,1)};
    private string[] nameJewel = { "Ruby", "Emerald", "Sapphies", "Citrine" };
    public tk2dTextMesh texhMeshName;
    private int randomIncrease;
    private int countItem;
	// Use this for initialization
	void Start () {
        RandomInstance();
        SetImage();
        AddJewelsToList();
    }
    void SetImage()
    {
        spriteItem.SetSprite(GameManager.nameJewel[typeOfItem][0]);
        texhMeshName.color = colorLight[typeOfItem];
        texhMeshName.text = nameJewel[typeOfItem];
    }
    void RandomInstance()
    {
        switch (typeOfItem)
        {
            case 0:
                // Integer Random.Range excludes the maximum, so this gives 5 to 7, type 1 gives 3
                // to 6, and type 3 gives 1 or 2.
                randomIncrease = Random.Range(5,8);
                break;
            case 1:
                randomIncrease = Random.Range(3,7);
                break;
            case 2:
                randomIncrease = Random.Range(5, 8);
                break;
            case 3:                
                randomIncrease = Random.Range(1,3);
                break;
        }
    }
    void AddJewelsToList()
    {
        countItem = 0;      

        // Counts bag entries whose isUse is 0; the jewel is added only while fewer than 30 such
        // entries exist, and otherwise it is not recorded.
        for (int i = 0; i < DataController.JewelBags.Count; i++)
        {             
            if(DataController.JewelBags[i].isUse == 0)
            {
                countItem++;
            }
        }
        if(countItem < 30)
        {
            // The incremented counter becomes the new jewel's id, and the bag count before Add,
            // which is the index the new entry takes, is passed as well.
            GameManager.CountListJewels++;
            Jewels = DataController.GetInfoJewelBytype(typeOfItem);
            InfoJewel GetJewel = InfoJewel.Create(GameManager.CountListJewels,
                        typeOfItem, 0, randomIncrease, Jewels.priceSell, Jewels.nameJewel, DataController.JewelBags.Count, 1);
            DataController.JewelBags.Add(GetJewel);
        }        
    }
}
