/*
 * Slides an emote icon out to its grid slot and back to the centre. Its BoxCollider is enabled
 * only on arrival and disabled on return. Each show or hide kills the running move first, so the
 * latest call wins. Choosing the icon reports its id to the arena UI.
 */
using UnityEngine;
using DG.Tweening;
public class EmotionControll : MonoBehaviour {
    public Vector2 indexEmo;
    private Tween tweenMove;
    public BoxCollider _box;
    public UIArena _arenaUI;
    public int _id;
	public void ShowEmo () {
        if(tweenMove!=null)
            tweenMove.Kill();

        // Slots are spaced 0.7 local units apart with y flipped, so indexEmo (1, 2) lands at (0.7,
        // -1.4).
        tweenMove =  transform.DOLocalMove(new Vector2(indexEmo.x * 0.7f, indexEmo.y * -0.7f), .5f).OnComplete(ActiveBox);
    }

    public void HideEmo()
    {
        if (tweenMove != null)
            tweenMove.Kill();
        tweenMove = transform.DOLocalMove(Vector2.zero, .5f).OnComplete(DeActiveBox);
    }

    public void ChoiceIcon()
    {
        _arenaUI.ChoiceEmo(_id);
        _arenaUI.ShowEmo();        
    }

    void ActiveBox()
    {
        _box.enabled = true;
    }

    void DeActiveBox()
    {
        _box.enabled = false;
    }

    void Update()
    {
    }
}
