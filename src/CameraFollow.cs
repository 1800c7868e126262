/*
 * Follows the player horizontally each frame; DOTween shakes pause following until Finish clears
 * the flag.
 */
using UnityEngine;
using DG.Tweening;

public class CameraFollow : MonoBehaviour {
    public GameObject Player;
    public Vector3 offset;
    bool isShake;
    void Update()
    {
        if (Player != null && !isShake)
        transform.position = new Vector3(Mathf.Clamp(Player.transform.position.x - offset.x - 2f, -6.5f, 20.4f), 0f, -10f);
    }

    public void ShakeCamera()
    {
        isShake = true;
        transform.DOShakePosition(0.7f, 0.4f, 20, 50f).SetEase(Ease.Linear).OnComplete(Finish);
    }

    public void ShakeCamera1()
    {
        isShake = true;
        transform.DOShakePosition(0.2f, 0.25f, 20, 40).SetEase(Ease.Linear).OnComplete(Finish);

    }

    void Finish()
    {
        isShake = false;
    }

}
