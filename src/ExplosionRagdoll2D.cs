using DG.Tweening;
using UnityEngine;

/// <summary>
/// Throws a dead boss away to its side: to the left when isLeft, else to the right.
/// </summary>
public class ExplosionRagdoll2D : MonoBehaviour
{
	public bool isLeft;

	public void Apply()
	{
		transform.DOMoveX(transform.position.x + (isLeft ? -3f : 3f), 0.5f).SetEase(Ease.Linear);
	}
}
