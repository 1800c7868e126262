using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The rewarded video of the gift screen. Only a video watched to its end grants the gift that
/// SystemGift showed: 0-3 a level-1 gem of that type, 4-9 20 gems, 10-15 5000 coins.
/// </summary>
public class AdsVideoController {

    public static void ShowVideoReward()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        Advertisement.Show("rewardedVideo", options);
    }

    private static void HandleShowResult(ShowResult result)
    {
        if (result != ShowResult.Finished)
        {
            return;
        }
        int gift = GameManager.BonusGift;
        if (gift < 4)
        {
            // The gem's increase is drawn in the same ranges as the other gem makers use.
            int randomIncrease;
            if (gift == 1)
                randomIncrease = Random.Range(3, 7);
            else if (gift == 3)
                randomIncrease = Random.Range(1, 3);
            else
                randomIncrease = Random.Range(5, 8);
            GameManager.CountListJewels++;
            InfoJewel Jewels = DataController.GetInfoJewelBytype(gift);
            DataController.JewelBags.Add(InfoJewel.Create(GameManager.CountListJewels, gift, 0, randomIncrease,
                Jewels.priceSell, Jewels.nameJewel, DataController.JewelBags.Count, 1));
        }
        else if (gift < 10)
        {
            GameManager.totalGem += 20;
        }
        else
        {
            GameManager.totalCoin += 5000;
        }
    }
}
