using UnityEngine;
using Spine.Unity;

/// <summary>
/// The arena player (tag "Player"): the attack button hits the arena bosses in reach, and the bosses
/// hit back through get_HitEnemy. HealthMaxPlayer is the health left; a boss leaves a player at 0.
/// </summary>
public class PlayerPVP : MonoBehaviour
{
	public float HealthMaxPlayer;

	void Start()
	{
		HealthMaxPlayer = GameManager.HpPlayer;
	}

	public void OnclickAttack()
	{
		SkeletonAnimation skeletonAnimation = GetComponentInChildren<SkeletonAnimation>();
		if (skeletonAnimation != null)
		{
			skeletonAnimation.state.SetAnimation(0, "attack", false);
		}
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		for (int i = 0; i < enemies.Length; i++)
		{
			// The same plain reach as the boss fight: 6 units horizontally.
			if (Mathf.Abs(enemies[i].transform.position.x - transform.position.x) < 6f && enemies[i].GetComponent<BossControllerPVP>() != null)
			{
				enemies[i].GetComponent<BossControllerPVP>().Hit_Player(GameManager.DamagePlayer, 1);
			}
		}
	}

	public void get_HitEnemy(int damage, GameObject enemy, bool b)
	{
		// The armor rule of the boss fight: damage * 100 / (100 + armor), at least 1.
		int currentDamage = Mathf.Max(1, damage * 100 / (100 + (int)GameManager.ArmorPlayer));
		HealthMaxPlayer = Mathf.Max(0f, HealthMaxPlayer - currentDamage);
		if ((int)GameManager.BonusReturnDame > 0 && enemy != null && enemy.GetComponent<BossControllerPVP>() != null)
		{
			enemy.GetComponent<BossControllerPVP>().returnDamage(currentDamage * (int)GameManager.BonusReturnDame / 100);
		}
	}
}
