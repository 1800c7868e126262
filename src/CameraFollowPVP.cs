/*
 * Keeps the camera following the arena player along x only. A shake pauses the follow so the two
 * do not fight: isShake is raised when a shake starts and cleared by Finish when the tween
 * completes.
 */
using UnityEngine;
using DG.Tweening;

public class CameraFollowPVP : MonoBehaviour {
    public UIArena controller;
    public Vector3 offset;
    private bool isShake = false;
	// Update is called once per frame
	void Update () {
        if (controller._player!=null && !isShake)
        {
            // X is the player's x minus offset.x minus 2, clamped to -6.5..20.4. For example, a
            // player at 10 with offset.x 1 gives 7. Y stays at 0 and z at -10.
            transform.position = new Vector3(Mathf.Clamp(controller._player.transform.position.x - offset.x-2, -6.5f, 20.4f), 0,-10);
        }
	}

    public void ShakeCamera()
    {
        isShake = true;
        transform.DOShakePosition(.7f, .4f, 20, 50, false).SetEase(Ease.Linear).OnComplete(Finish);
    }

    public void ShakeCamera1()
    {
        isShake = true;
        // A shorter, weaker shake than ShakeCamera.
        transform.DOShakePosition(.2f, .25f, 20, 40, false).SetEase(Ease.Linear).OnComplete(Finish);
    }

    void Finish()
    {
        isShake = false;
    }
}
