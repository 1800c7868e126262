/*
 * Shows a bonus offer panel. On enable it scales the board in, rolls a bonus kind, stores it in
 * GameManager.BonusGift and shows the matching jewel, gem or coin object. OK requests a reward
 * video and then destroys the panel; Close and No Thanks just destroy it.
 */
using UnityEngine;
using DG.Tweening;

public class SystemGift : MonoBehaviour {
    
    public GameObject bonusGem;
    public GameObject bonusCoin;

    private int randomBonus;
    public GameObject bonusJewels;
    public tk2dSprite spriteBonusJewels;
    public GameObject Board;
    public tk2dTextMesh texhMeshQuestion;

    void OnEnable()
    {
        Board.transform.DOScale(1,0.75f).SetEase(Ease.OutBack);
        // The int Range excludes 16, so 0 to 3 (4 in 16) shows a jewel, 4 to 9 (6 in 16) gems and
        // 10 to 15 (6 in 16) coins.
        randomBonus = Random.Range(0, 16);
        texhMeshQuestion.text = "Watch a sort video to receive a bonus?";
        texhMeshQuestion.Commit();
        GameManager.BonusGift = randomBonus;       
        if (randomBonus < 4)
        {            
            bonusJewels.SetActive(true);
            // The rolled value doubles as the row into GameManager.nameJewel, so only 0 to 3 index
            // it.
            spriteBonusJewels.SetSprite(GameManager.nameJewel[randomBonus][0]);            
        }
        else if(randomBonus<10)
        {
            bonusGem.SetActive(true);
        }
        else
        {
            bonusCoin.SetActive(true);
        }

    }
	
    void OnclickClose()
    {
        AudioController.Instance.SoundbuttonAll();
        Destroy(this.gameObject);
    }

    void OnclickOK()
    {
        AudioController.Instance.SoundbuttonAll();
        AdsVideoController.ShowVideoReward();
        Destroy(this.gameObject);
    }
    void OnclickNoThanks()
    {
        AudioController.Instance.SoundbuttonAll();
        Destroy(this.gameObject);
    }
}
