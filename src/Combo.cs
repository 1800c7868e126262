/*
 * Each time it is enabled, it bounces its scale to 1 and shows the current combo count.
 */
using UnityEngine;
using DG.Tweening;

public class Combo : MonoBehaviour
{
	public tk2dTextMesh textMeshNumberCombo;

	void OnEnable()
	{
		this.transform.DOScale (1, 0.5f).SetEase (Ease.OutBounce);
		textMeshNumberCombo.text = GameManager.numberCombo.ToString ();
		textMeshNumberCombo.Commit ();
	}
}
