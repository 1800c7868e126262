using UnityEngine;

/// <summary>
/// The floating number over a hit or a picked-up coin: its tk2dTextMesh child shows Blood, then it
/// rises and goes away.
/// </summary>
public class TextmeshBlood : MonoBehaviour
{
	public int Blood;

	void Start()
	{
		tk2dTextMesh textMesh = GetComponentInChildren<tk2dTextMesh>();
		textMesh.text = Blood > 0 ? "+" + Blood : Blood.ToString();
		textMesh.Commit();
		Destroy(gameObject, 1f);
	}

	void Update()
	{
		transform.Translate(Vector3.up * Time.deltaTime);
	}
}
