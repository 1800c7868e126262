using UnityEngine;

/// <summary>
/// A boss bullet or skill effect: it hurts the player it touches for damage, with targetShoot (the
/// boss that fired it) as the source, and goes away on the hit or after a few seconds.
/// </summary>
public class ProjectileController : MonoBehaviour
{
	public int damage;
	public GameObject targetShoot;

	void Start()
	{
		Destroy(gameObject, 3f);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == "Player")
		{
			// The arena's bosses shoot the same bullets at its player.
			if (other.GetComponent<PlayerPVP>() != null)
				other.GetComponent<PlayerPVP>().get_HitEnemy(damage, targetShoot, true);
			else
				other.GetComponent<PlayerController>().get_HitEnemy(damage, targetShoot, true);
			Destroy(gameObject);
		}
	}
}
