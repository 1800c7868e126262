/*
 * Runs the pet panel for three pets whose levels live in GameManager.levelPets. Level 0 means
 * locked and 20 means maxed. Each buy or upgrade changes a currency and a level, then calls three
 * refresh methods that update the buttons, the level and bonus text, and the price label. The
 * panel is hidden rather than destroyed, so OnEnable refreshes everything on each open.
 */
using DG.Tweening;
using UnityEngine;

public class SystemPet : MonoBehaviour {
    public GameObject[] btnBuy;
    public GameObject[] btnUpgrade;
    public tk2dTextMesh[] textmeshLevel;
    public tk2dTextMesh[] textmeshIncrease;
    public GameObject[] btnMax;
    public GameObject board;
    /// <summary>
    /// Upgrade prices per pet, indexed by the current level. Entries 1 to 14 are coin prices and 15
    /// to 20 are gem prices. Entry 0 is never charged, because level 0 pets are bought instead.
    /// Entry 20 is only displayed.
    /// </summary>
    public static int[][] priceUpgrade = new int[][]
    {
        new int[] {0, 10000,25000,50000,80000,120000,180000,250000,330000,450000,600000,750000,900000,1100000,1250000,200,400,600,800,1000,1200},
        new int[] {0,20000,40000,70000,100000,140000,200000,300000,420000,550000,700000,850000,1000000,1200000,1500000,250,500,750,1000,1250,1500}, // 2 pet
        new int[] {0,30000,60000,100000,150000,220000,320000,450000,600000,800000,1000000,1200000,1400000,1700000,2000000,350,700,1000,1400,1800,2500} //3 pet
    };
    /// <summary>
    /// Gem prices to unlock pets 0 and 1.
    /// </summary>
    int[] priceBuy = new int[]
    {
        1500,2500,10
    };
    public tk2dTextMesh[] textMeshPrice;
    public tk2dSprite[] SpritegemandCoin;
    /// <summary>
    /// "&amp;&amp;" is replaced with the pet's bonus value for its current level.
    /// </summary>
    string[] desPet = new string[]
    {
        "Increase &&% Player's health",
        "Increase 1000 + &&% Player's damage",
        "Attack by &&% Player's damage"
    };

    void OnEnable()
    {
        board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        board.transform.DOScale(1.0f, 0.5f).SetEase(Ease.Linear);
        checkBtn();
        CheckLevelAndIncrease();
        CheckSpriteAndtextMeshPrice();
    }

    void OnclickClose()
    {
        AudioController.Instance.SoundbuttonAll();
        gameObject.SetActive(false);
    }

    void OnclickBuy(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundbuttonAll();
        int index = uiitem.gameObject.GetComponent<IndexController>().index;
        // Pets 0 and 1 are unlocked with gems, which raises the level from 0 to 1. Pet 2 goes
        // through an in-app purchase instead.
        if (index < 2)
        {
            if ((int)GameManager.totalGem >= priceBuy[index])
            {
                GameManager.totalGem -= priceBuy[index];
                GameManager.levelPets[index]++;
                checkBtn();
                CheckLevelAndIncrease();
                CheckSpriteAndtextMeshPrice();
            }
        }
        else
        {
            InappController.BuyProductID(InappController._pet);
        }
    }
    /// <summary>
    /// Unlocks pet 2 after a purchase and refreshes the panel.
    /// </summary>
    public void BuySuccessPet2()
    {
        GameManager.levelPets[2]++;
        checkBtn();
        CheckLevelAndIncrease();
        CheckSpriteAndtextMeshPrice();
    }

    void OnclickUprade(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundbuttonAll();
        int index = uiitem.gameObject.GetComponent<IndexController>().index;
        // At level 20 nothing changes. Below 15 the upgrade costs coins; from 15 on it costs gems.
        // For example, pet 0 at level 15 pays 200 gems to reach 16.
        if (GameManager.levelPets[index] < 20)
        {
            if (GameManager.levelPets[index] < 15)
            {
                if ((int)GameManager.totalCoin >= priceUpgrade[index][GameManager.levelPets[index]])
                {
                    GameManager.totalCoin = GameManager.totalCoin - priceUpgrade[index][GameManager.levelPets[index]];
                    GameManager.levelPets[index]++;
                }
            }
            else
            {
                if (GameManager.levelPets[index] >= 15)
                {
                    if ((int)GameManager.totalGem >= priceUpgrade[index][GameManager.levelPets[index]])
                    {
                        GameManager.totalGem = GameManager.totalGem - priceUpgrade[index][GameManager.levelPets[index]];
                        GameManager.levelPets[index]++;

                    }
                }
            }
            // Refreshes even when the player could not pay, so the labels always match the current
            // state.
            checkBtn();
            CheckLevelAndIncrease();
            CheckSpriteAndtextMeshPrice();
        }
    }
    void CheckSpriteAndtextMeshPrice()
    {
        for (int i = 0; i < 3; i++)
        {
            // The currency icon follows the coin/gem split at level 15, and the price shown is the
            // cost of the next level.
            if (GameManager.levelPets[i] < 15)
            {
                SpritegemandCoin[i].SetSprite("Coin");
            }
            else
            {
                SpritegemandCoin[i].SetSprite("gem2");

            }
            textMeshPrice[i].text = priceUpgrade[i][GameManager.levelPets[i]].ToString();
            textMeshPrice[i].Commit();
        }
    }
    void checkBtn()
    {
        for (int i = 0; i < 3; i++)
        {
            // Each pet shows exactly one of the buy, upgrade or max buttons.
            if (GameManager.levelPets[i] == 0)
            {
                btnBuy[i].SetActive(true);
                btnUpgrade[i].SetActive(false);
                btnMax[i].SetActive(false);
            }
            else if (GameManager.levelPets[i] == 20)
            {
                btnBuy[i].SetActive(false);
                btnUpgrade[i].SetActive(false);
                btnMax[i].SetActive(true);

            }
            else
            {
                btnBuy[i].SetActive(false);
                btnUpgrade[i].SetActive(true);
                btnMax[i].SetActive(false);
            }

        }
    }

    void CheckLevelAndIncrease()
    {
        for (int i = 0; i < 3; i++)
        {
            if (GameManager.levelPets[i] == 0)
            {
                textmeshLevel[i].text = "Locked";
            }
            else
            {
                textmeshLevel[i].text = "Level " + GameManager.levelPets[i].ToString();
            }
            textmeshLevel[i].Commit();
            // GameManager.IncreasePet rows are read at the current level (0 to 20), so each row
            // needs 21 entries.
            textmeshIncrease[i].text = desPet[i].Replace("&&", GameManager.IncreasePet[i][GameManager.levelPets[i]].ToString());
            textmeshIncrease[i].Commit();
        }
    }
 }
