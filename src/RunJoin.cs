using UnityEngine;
using DG.Tweening;

/// <summary>
/// The merge animation: the gems of both merge boxes fly into this object's place over 0.5 s, then
/// SystemUpgradeController.FinishJoin makes the merged gem.
/// </summary>
public class RunJoin : MonoBehaviour {

    public SystemUpgradeController sysUP;

    public void Socket()
    {
        for (int i = 0; i < 2; i++)
        {
            if (sysUP.BoxItemJoinRight[i].transform.childCount > 0)
            {
                sysUP.BoxItemJoinRight[i].transform.GetChild(0).DOMove(transform.position, 0.5f).SetEase(Ease.Linear);
            }
        }
        Invoke("Finish", 0.5f);
    }

    private void Finish()
    {
        sysUP.FinishJoin();
    }
}
