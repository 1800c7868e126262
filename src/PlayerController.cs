using UnityEngine;
using Spine.Unity;

/// <summary>
/// The player of the boss fight (tag "Player"). The attack button hits the bosses in reach; bosses
/// and their bullets hit back through get_HitEnemy; coins, items and gems are picked up by the box.
/// </summary>
public class PlayerController : MonoBehaviour
{
	public float HealthPlayer;
	// The Combo child, inactive until a hit lands; its OnEnable shows GameManager.numberCombo.
	public GameObject combo;
	// A TextmeshBlood prefab that shows the damage taken.
	public GameObject systemBlood;
	private int lastDamage;
	private float timeLastHit = -10f;

	void Start()
	{
		HealthPlayer = GameManager.HpPlayer;
	}

	public void OnclickAttack()
	{
		SkeletonAnimation skeletonAnimation = GetComponentInChildren<SkeletonAnimation>();
		if (skeletonAnimation != null)
		{
			skeletonAnimation.state.SetAnimation(0, "attack", false);
		}
		lastDamage = GameManager.DamagePlayer;
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		for (int i = 0; i < enemies.Length; i++)
		{
			// Plain reach: a boss within 6 units horizontally is hit, which covers the furthest
			// distance a boss attacks from (5.5).
			if (Mathf.Abs(enemies[i].transform.position.x - transform.position.x) < 6f && enemies[i].GetComponent<BossController>() != null)
			{
				enemies[i].GetComponent<BossController>().Hit_Player(GameManager.DamagePlayer, 1);
			}
		}
	}

	public void get_HitEnemy(int damage, GameObject enemy, bool b)
	{
		// Plain rule: armor takes its share as damage * 100 / (100 + armor), at least 1.
		int currentDamage = Mathf.Max(1, damage * 100 / (100 + (int)GameManager.ArmorPlayer));
		HealthPlayer = Mathf.Max(0f, HealthPlayer - currentDamage);
		GameObject obj = Instantiate(systemBlood, transform.position + new Vector3(0f, 2.5f, 0f), Quaternion.identity);
		obj.GetComponent<TextmeshBlood>().Blood = -currentDamage;
		if ((int)GameManager.BonusReturnDame > 0 && enemy != null && enemy.GetComponent<BossController>() != null)
		{
			enemy.GetComponent<BossController>().returnDamage(currentDamage * (int)GameManager.BonusReturnDame / 100);
		}
	}

	public void LifeSteal()
	{
		// BonusLifesteal percent of the last hit comes back as health, up to the full HpPlayer.
		HealthPlayer = Mathf.Min((float)GameManager.HpPlayer, HealthPlayer + lastDamage * (int)GameManager.BonusLifesteal / 100);
	}

	public void InstanceCombo()
	{
		// Hits less than 1.5 s apart make one combo; a later hit starts again from 1.
		if (Time.time - timeLastHit < 1.5f)
		{
			GameManager.numberCombo++;
		}
		else
		{
			GameManager.numberCombo = 1;
		}
		timeLastHit = Time.time;
		combo.SetActive(false);
		combo.transform.localScale = Vector3.zero;
		combo.SetActive(true);
		CancelInvoke("HideCombo");
		Invoke("HideCombo", 1.5f);
	}

	void HideCombo()
	{
		combo.SetActive(false);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		CoinGamePlay coin = other.GetComponent<CoinGamePlay>();
		if (coin != null)
		{
			GameManager.totalCoin = (int)GameManager.totalCoin + coin.number_coin + coin.number_coin * (int)GameManager.BonusCoinDrop / 100;
			coin.createTextMesh();
			Destroy(other.gameObject);
		}
		else if (other.GetComponent<ItemDropController>() != null || other.GetComponent<JewelDropController>() != null)
		{
			// The drop puts itself in the bag in its Start, which may come on the frame after the
			// player first touches it, so it leaves the ground a moment later.
			Destroy(other.gameObject, 0.1f);
		}
	}
}
