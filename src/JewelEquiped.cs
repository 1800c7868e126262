/*
 * Shows a jewel already placed in a slot: SetData loads its record by id and sets the sprite from
 * its type and 1-based level. OnclickJewel and OnclickJewelJoin open the shared "InfoJewel" dialog
 * with click types 1 and 2. Both pass IndexPos, which nothing here assigns, and register this icon
 * with the dialog.
 */
using UnityEngine;

public class JewelEquiped : MonoBehaviour {

    private GameObject Infojw;
    private InfoJewel Jws;
    public int types;
    public int IdJewel;
    public int Increase;
    public int level;
    public int IndexPos;
    // Use this for initialization
    void Start () {
        Infojw = GameObject.FindGameObjectWithTag("InfoJewel");
	}
    public void SetData(int id)
    {
        Jws = DataController.GetJewelByID(id);

        IdJewel = id;
        types = Jws.typeOfItem;
        Increase = Jws.increase;
        level = Jws.leveJewel;

        GetComponent<tk2dSprite>().SetSprite(GameManager.nameJewel[types][level - 1]);        
    }

    void OnclickJewel()
    {
        // The two handlers differ only in the click type they pass.
        Infojw.GetComponent<DialogJewelController>().typeOfClick = 1;
        Infojw.GetComponent<DialogJewelController>().IdPos = IndexPos;
        Infojw.transform.position = new Vector3(0, 1, -3);
        Infojw.GetComponent<DialogJewelController>().GetInfoItemShop(IdJewel);
        Infojw.GetComponent<DialogJewelController>().IconItem = this.gameObject;
    }

    void OnclickJewelJoin()
    {
        Infojw.GetComponent<DialogJewelController>().typeOfClick = 2;
        Infojw.GetComponent<DialogJewelController>().IdPos = IndexPos;
        Infojw.transform.position = new Vector3(0, 1, -3);
        Infojw.GetComponent<DialogJewelController>().GetInfoItemShop(IdJewel);
        Infojw.GetComponent<DialogJewelController>().IconItem = this.gameObject;
    }
}
