/*
 * Spawns a jewel dropped during play. Like the bonus jewel, it rolls its increase, shows its
 * sprite and name, and adds a record to DataController.JewelBags, but it also adds the record to
 * JewelDropsInGamePlay. When the bag already holds 30 entries with isUse 0, it instead calls
 * NotificeFullItem on the object tagged "InstanceEnemy". It falls under its Rigidbody2D until it
 * touches a platform.
 */
using UnityEngine;

public class JewelDropController : MonoBehaviour {

    public int typeOfItem;
    public tk2dSprite spriteItem;
    private InfoJewel Jewels;
    private Color[] colorLight = { new Color(1, 0, 0, 1), new Color(0.3f, 1, 0, 1), new Color(0, 0.8f, 1, 1), new Color(1, 1, 0, 1) };
    private string[] nameJewel = { "Ruby", "Emerald", "Sapphies", "Citrine" };
    public tk2dTextMesh texhMeshName;
    private int randomIncrease;
    private int countItem;
    private GameObject Instance;
    
    // Use this for initialization
    void Start () {
        // Must be found before AddJewelsToList, whose full-bag branch uses it.
        Instance = GameObject.FindGameObjectWithTag("InstanceEnemy");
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
    void AddJewelsToList()
    {
        countItem = 0;

        for (int i = 0; i < DataController.JewelBags.Count; i++)
        {
            if (DataController.JewelBags[i].isUse == 0)
            {
                countItem++;
            }
        }
        if (countItem < 30)
        {
            GameManager.CountListJewels++;
            Jewels = DataController.GetInfoJewelBytype(typeOfItem);
            // The id comes from the incremented GameManager counter, and the position passed is
            // the bag count before the Add.
            InfoJewel GetJewel = InfoJewel.Create(GameManager.CountListJewels,
                        typeOfItem, 0, randomIncrease, Jewels.priceSell, Jewels.nameJewel, DataController.JewelBags.Count,1);
            DataController.JewelBags.Add(GetJewel);
            DataController.JewelDropsInGamePlay.Add(GetJewel);
        }else
        {
            Instance.GetComponent<InstanceEnemyController>().NotificeFullItem();
        }
    }
    void RandomInstance()
    {
        switch (typeOfItem)
        {
            case 0:
                // Integer ranges exclude the maximum, so the rolls are 5 to 7, 3 to 6, 5 to 7 and
                // 1 to 2 for types 0 to 3; any other type keeps 0.
                randomIncrease = Random.Range(5, 8);
                break;
            case 1:
                randomIncrease = Random.Range(3, 7);
                break;
            case 2:
                randomIncrease = Random.Range(5, 8);
                break;
            case 3:
                randomIncrease = Random.Range(1, 3);
                break;
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        // Landing on a "Platform" stops the fall by zeroing gravity and velocity and snaps the
        // jewel to y -1.8 with z 0.
        if (other.gameObject.tag == "Platform")
        {
            GetComponent<Rigidbody2D>().gravityScale = 0.0f;
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            transform.position = new Vector3(transform.position.x, -1.8f, 0);
        }
    }
}
