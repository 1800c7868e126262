/*
 * Destroys its object when its animation completes, listening to Spine when typeOFAnim is 0 and to
 * tk2d otherwise.
 */
using UnityEngine;

public class CompleteAnimController : MonoBehaviour {
	tk2dSpriteAnimator animator;
	public int typeOFAnim;
	void Start()
	{
		if(typeOFAnim == 0)
			this.GetComponent<Spine.Unity.SkeletonAnimation>().state.Complete += AnimationComplete;
		else
		{
			animator = this.GetComponent<tk2dSpriteAnimator> ();
			animator.AnimationCompleted += AnimationCompleteDelegate;
		}
	}

	/// <summary>
	/// The first Spine completion on any track destroys the object.
	/// </summary>
	void AnimationComplete (Spine.AnimationState state, int trackIndex, int count) {
		Destroy(this.gameObject);
	}

	void AnimationCompleteDelegate (tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
	{
		Destroy (this.gameObject);
	}
}
