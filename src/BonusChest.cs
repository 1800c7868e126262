using UnityEngine;

/// <summary>
/// The popup of an opened chest. SystemChestController sets numberItem (1 or 10) and idChest (0-5)
/// after Instantiate, so Start rolls and shows the prizes; their own Start puts them into the bags.
/// </summary>
public class BonusChest : MonoBehaviour {

    public int numberItem;
    public int idChest;
    public GameObject itemBonus;
    public GameObject jewelBonus;

    void Start()
    {
        for (int i = 0; i < numberItem; i++)
        {
            // Ten prizes stand in two rows of five; a single one sits in the middle.
            Vector3 pos = transform.position;
            if (numberItem > 1)
            {
                pos += new Vector3((i % 5 - 2) * 1.2f, i < 5 ? 0.8f : -0.8f, 0);
            }
            // One prize in five is a gem of a random type. The others are a weapon, helmet, armor,
            // gloves or boots of level idChest or idChest + 1, colour idChest / 2 plus 0 to 2
            // (at most 4, purple), so higher tiers give higher levels and colours.
            GameObject prize;
            if (Random.Range(0, 5) == 0)
            {
                prize = Instantiate(jewelBonus, pos, Quaternion.identity);
                prize.GetComponent<JewelBonus>().typeOfItem = Random.Range(0, 4);
            }
            else
            {
                prize = Instantiate(itemBonus, pos, Quaternion.identity);
                prize.GetComponent<ItemBonus>().typesItemDrop = Random.Range(0, 5);
                prize.GetComponent<ItemBonus>().levelItem = idChest + Random.Range(0, 2);
                prize.GetComponent<ItemBonus>().numbercolor = Mathf.Min(4, idChest / 2 + Random.Range(0, 3));
            }
            prize.transform.parent = transform;
        }
    }

    void OnclickClose()
    {
        AudioController.Instance.SoundbuttonAll();
        Destroy(gameObject);
    }
}
