/*
 * Shows one jewel from the bag: SetData loads the record by id, stores its fields and, in
 * SetImage, picks the sprite and copies the same values onto the DragJewels component on this
 * object. OnclickJewel opens the "InfoJewel" dialog cached in Start with click type 0 and
 * registers this icon with it.
 */
using UnityEngine;

public class JewelController : MonoBehaviour {

    private int ItemID;
    public int postInList;
    public int typeOfItem;
    private int Increase;
    public int level;
    public tk2dSprite spriteItem;

    private InfoJewel Jewels;
    private GameObject Infojw;
	// Use this for initialization
	void Start () {
        Infojw = GameObject.FindGameObjectWithTag("InfoJewel");
	}
    public void SetData(int id)
    {
        Jewels = DataController.GetJewelByID(id);
        ItemID = id;
        typeOfItem = Jewels.typeOfItem;
        postInList = Jewels.posInList;
        Increase = Jewels.increase;
        level = Jewels.leveJewel;
        SetImage();
    }
    void SetImage()
    {
        // level is 1-based: level 1 uses column 0, and a level of 0 would index -1.
        spriteItem.SetSprite(GameManager.nameJewel[typeOfItem][level-1]);
        GetComponent<DragJewels>().type = typeOfItem;
        GetComponent<DragJewels>().IDjewel = ItemID;
        GetComponent<DragJewels>().postInL = postInList;
        GetComponent<DragJewels>().IncreaseL = Increase;
        GetComponent<DragJewels>().levelJewel = level;

    }
    void OnclickJewel()
    {
        AudioController.Instance.SoundbuttonAll();

        Infojw.GetComponent<DialogJewelController>().typeOfClick = 0;
        Infojw.transform.position = new Vector3(0, 1, -3);
        Infojw.GetComponent<DialogJewelController>().GetInfoItemShop(ItemID);
        Infojw.GetComponent<DialogJewelController>().IconItem = this.gameObject;
    }
}
