/*
 * Shows one shop slot: on Start it finds the object tagged "Info" and fills the slot's sprites
 * from the GameManager name tables using typeOfItem, levelID and colorItem, which must already be
 * set. When OnclickMySeft runs it passes the same three values to the DialogInfomationItem on that
 * shared object, setting table type 2 and moving the object to the origin.
 */
using UnityEngine;

public class ItemShop : MonoBehaviour {

    public int typeOfItem;
    public int levelID;
    public int colorItem;

    private GameObject InfoItemShop;

    public tk2dSprite spriteItem;
    public tk2dSprite spriteLight;
    public tk2dSprite spriteBorderBox;
    public tk2dSprite spriteBgBox;
    // Use this for initialization
    void Start () {
        // Cached for OnclickMySeft, so an object tagged "Info" must exist when this slot starts.
        InfoItemShop = GameObject.FindGameObjectWithTag("Info");
        SetData();
	}

    void OnclickMySeft()
    {
        InfoItemShop.GetComponent<DialogInfomationItem>().typeofTable = 2;
        InfoItemShop.transform.position = new Vector3(0, 0, -2);
        InfoItemShop.GetComponent<DialogInfomationItem>().GetInfoItemShop(typeOfItem, levelID, colorItem);
    }
    void SetData()
    {
        // typeOfItem picks the table (0 weapon through 5 wing) and levelID indexes into it; any
        // other type leaves both sprites unchanged, while the colour settings below still apply.
        switch (typeOfItem)
        {
            case 0:
                spriteItem.SetSprite(GameManager.namespriteWeapon[levelID]);
                spriteLight.SetSprite(GameManager.namespriteWeapon[levelID]);
                break;
            case 1:
                spriteItem.SetSprite(GameManager.namespriteHead[levelID]);
                spriteLight.SetSprite(GameManager.namespriteHead[levelID]);
                break;
            case 2:
                spriteItem.SetSprite(GameManager.namespriteArmor[levelID]);
                spriteLight.SetSprite(GameManager.namespriteArmor[levelID]);
                break;
            case 3:
                spriteItem.SetSprite(GameManager.namespriteGlove[levelID]);
                spriteLight.SetSprite(GameManager.namespriteGlove[levelID]);
                break;
            case 4:
                spriteItem.SetSprite(GameManager.namespriteLeg[levelID]);
                spriteLight.SetSprite(GameManager.namespriteLeg[levelID]);
                break;
            case 5:
                spriteItem.SetSprite(GameManager.namespriteWing[levelID]);
                spriteLight.SetSprite(GameManager.namespriteWing[levelID]);
                break;
        }

        // colorItem indexes three parallel tables, so it must be valid in all of them.
        spriteLight.color = GameManager.colorLight[colorItem];
        spriteBorderBox.SetSprite(GameManager.nameBorderBox[colorItem]);
        spriteBgBox.SetSprite(GameManager.nameBgBox[colorItem]);
    }
}
