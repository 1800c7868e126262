/*
 * Handles the gem and coin shop buttons. Gem packs are bought through InappController, chosen by
 * the button's index. Gems are exchanged for coins at fixed rates, moving value from
 * GameManager.totalGem into GameManager.totalCoin. Both handlers play the button sound first; an
 * index outside 0 to 4 matches no case and does nothing more. A failed exchange leaves both totals
 * untouched and has ShopCon flag the gem text.
 */
using UnityEngine;
using DG.Tweening;

public class SystemGemCoin : MonoBehaviour {
    public ShopController ShopCon;

	void OnclickBuyGem(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundbuttonAll();
        int index = uiitem.gameObject.GetComponent<IndexController>().index;
        // Each index maps to one product id on InappController; nothing in this method adds gems,
        // the purchase call is its only step.
        switch (index)
        {
            case 0:
                //inApp 70gem
                InappController.BuyProductID(InappController._70gem);
                break;
            case 1:
                InappController.BuyProductID(InappController._400gem);
                break;
            case 2:
                InappController.BuyProductID(InappController._1000gem);
                break;
            case 3:
                InappController.BuyProductID(InappController._2200gem);
                break;
            case 4:
                InappController.BuyProductID(InappController._5000gem);
                break;
        }
    }

    
    void OnclickExchangeCoin(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundbuttonAll();
        int index = uiitem.gameObject.GetComponent<IndexController>().index;
        // Larger exchanges give more coins per gem: 100 gems give 75000 (750 each), 250 give
        // 200000 (800), 500 give 450000 (900), 1000 give 1000000 (1000) and 2000 give 2500000
        // (1250).
        switch (index)
        {
            case 0:
                // The check uses >=, so a player with exactly 100 gems can exchange and ends at 0
                // gems.
                if (GameManager.totalGem >= 100)
                {
                    GameManager.totalGem -= 100;
                    GameManager.totalCoin += 75000;
                }
                else
                {
                    ShopCon.ChangeColortextGem();
                }
                break;
            case 1:
                if (GameManager.totalGem >= 250)
                {
                    GameManager.totalGem -= 250;
                    GameManager.totalCoin += 200000;
                }
                else
                {
                    ShopCon.ChangeColortextGem();
                }
                break;
            case 2:
                if (GameManager.totalGem >= 500)
                {
                    GameManager.totalGem -= 500;
                    GameManager.totalCoin += 450000;
                }
                else
                {
                    ShopCon.ChangeColortextGem();
                }                
                break;
            case 3:
                if (GameManager.totalGem >= 1000)
                {
                    GameManager.totalGem -= 1000;
                    GameManager.totalCoin += 1000000;
                }
                else
                {
                    ShopCon.ChangeColortextGem();
                }                
                break;
            case 4:
                if (GameManager.totalGem >= 2000)
                {
                    GameManager.totalGem -= 2000;
                    GameManager.totalCoin += 2500000;
                }
                else
                {
                    ShopCon.ChangeColortextGem();
                }                
                break;
        }
    
    }
	
}
