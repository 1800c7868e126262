/*
 * Stops a falling coin on a platform and spawns a text mesh showing its coin count.
 */
using UnityEngine;

public class CoinGamePlay : MonoBehaviour {

	public GameObject tMCoin;
	public int number_coin = 5;

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == "Platform")
		{
			// Zeroing gravity and velocity keeps the coin resting at the fixed height of -1.8.
			this.GetComponent<Rigidbody2D>().gravityScale = 0;
			this.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
			this.transform.position = new Vector3(this.transform.position.x, -1.8f, 0);
		}
	}
	public void createTextMesh()
	{
		var t =Instantiate(tMCoin, this.transform.position + new Vector3(0, 0.2f, 0), Quaternion.identity);
		t.GetComponent<TextmeshBlood>().Blood = number_coin;
	}
}
