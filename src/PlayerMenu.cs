/*
 * Plays the run animation, shows BGChe and slides the object 8.5 units to the right over one
 * second, then loads the Loading scene.
 */
using UnityEngine;
using DG.Tweening;
using Spine.Unity;
using UnityEngine.SceneManagement;

public class PlayerMenu : MonoBehaviour
{
    public GameObject BGChe;
    void Start()
    {
        
    }

    public void PlayerRun()
    {
     

        GetComponentInChildren<SkeletonAnimation>().state.SetAnimation(0, "run", true);
        BGChe.SetActive(true);
        transform.DOMoveX(transform.position.x +8.5f, 1).SetEase(Ease.Linear).OnComplete(nextScene);
    }  
    void nextScene()
    {
        SceneManager.LoadScene("Loading");
    }
}
