/*
 * Runs one boss enemy: it picks a Player-tagged target within 40 units, walks toward it on x and,
 * once in range, plays attack or skill animations on a Spine skeleton chosen by typeOfBoss. Spine
 * completion and event callbacks feed back into the same shared flags and countAttack: completion
 * ends an attack cycle, resets the timer and rolls the next move, while named events ("hit",
 * "skill", "sound") deal damage or spawn projectiles. Hit_Player is the entry point for incoming
 * damage; it applies crits, updates the clipped health bar and, on death, drops loot, ragdolls the
 * body and fades it out before destroying it. SetDataBoss must run before any damage is taken,
 * since the bar math divides by the full health it stores.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Spine;
using Spine.Unity;
using Spine.Unity.Modules;
using UnityEngine;

public class BossController : MonoBehaviour
{
	/// <summary>
	/// Refilled from the "Player" tag in both Init and FindPlayer; only FindPlayer uses it to
	/// choose _target.
	/// </summary>
	private GameObject[] player;

	private GameObject _target;

	/// <summary>
	/// Horizontal gap to _target, recomputed each Update and read by ActiveSkill to decide whether
	/// a melee hit lands.
	/// </summary>
	private float distance;

	public float speed;

	/// <summary>
	/// Range that starts an attack in Update. SetDataBoss gives it the same value as
	/// distanceAttackNone, so the boss switches between chasing and attacking at one distance.
	/// </summary>
	private float distanceAttack;

	private float distanceAttackNone;

	public int typeOfBoss;

	public int damageBoss;

	/// <summary>
	/// Selects the next move in the attack helpers. AnimationComplete rerolls it, with a range that
	/// depends on typeOfBoss.
	/// </summary>
	private int countAttack;

	/// <summary>
	/// Despite the name, this is current health: Hit_Player subtracts from it and treats zero or
	/// less as death.
	/// </summary>
	public float HealthMaxBoss;

	private bool isattack;

	private bool ishurt;

	private bool isdeath;

	private bool isNotSkill;

	private bool isSkill;

	private bool isAttacking;

	/// <summary>
	/// Seconds since the last finished non-idle animation. AnimationComplete resets it, and the
	/// attack helpers compare it with 1.5 or 2 seconds before attacking.
	/// </summary>
	private float currentTime;

	public GameObject effBoss2;

	public GameObject eff2Boss2;

	public GameObject bulletWitch1;

	public GameObject skillWitch;

	public GameObject bulletBoss9;

	public GameObject bulletDragon2;

	public GameObject bulletBoss7;

	public GameObject skillBoss7;

	public GameObject skillBoss72;

	public GameObject blood;

	public GameObject systemBlood;

	/// <summary>
	/// Starting maximum health, kept so the health bar shift can be scaled as a fraction of it.
	/// </summary>
	private float fullHealthBoss;

	public tk2dClippedSprite healthClipBoss;

	public GameObject barHealth;

	private int rdCrit;

	private int currentDmg;

	private int increaseCrit;

	private SkeletonAnimation skeletonAnimationBoss;

	public SkeletonAnimation AnimBullet;

	/// <summary>
	/// Index map used everywhere: 0 move, 1 hit, 2 stand, 3 attack1, 4 attack2, 5 attack3, 6
	/// skill1, 7 skill3, 8 skill4x, 9 skill4.
	/// </summary>
	private readonly string[] AnimationName = new string[10] { "move", "hit", "stand", "attack1", "attack2", "attack3", "skill1", "skill3", "skill4x", "skill4" };

	public GameObject coin;

	public GameObject ItemDrop;

	public GameObject Jewels;

	private int baseDamageBoss;

	/// <summary>
	/// True only when SetDataBoss applied a stage multiplier (stage 200 or higher). It chooses the
	/// larger loot drop on death.
	/// </summary>
	private bool isBigBoss;

	private bool isMove;

	/// <summary>
	/// Movement in Update needs this true. It starts true and AnimationComplete sets it true again.
	/// </summary>
	private bool isComplete = true;

	/// <summary>
	/// Raised once, from Hit_Player, when health first drops to zero or below.
	/// </summary>
	public event EventHandler EnemyKilled;

	private void OnEnable()
	{
		// Reacquires players each time the object is enabled, and clears the death flag so a
		// re-enabled boss acts again.
		Init();
		isdeath = false;
	}

	private void Init()
	{
		player = GameObject.FindGameObjectsWithTag("Player");
	}

	private void Start()
	{
		skeletonAnimationBoss = GetComponent<SkeletonAnimation>();
		// These handlers drive the whole attack cycle: Complete ends an attack and rolls the next
		// one, and Event applies damage at the animation's marked frames.
		skeletonAnimationBoss.state.Complete += AnimationComplete;
		skeletonAnimationBoss.state.Event += ActiveSkill;
		skeletonAnimationBoss.state.Start += delegate
		{
			// Resets bones to the setup pose whenever an animation starts, so no pose is left over
			// from the previous animation.
			skeletonAnimationBoss.skeleton.SetToSetupPose();
		};
		SetDataBoss();
	}

	private void SetDataBoss()
	{
		// Attack range per type: 26/35 use 3, 36 uses 3.1, 29/38 use 5.5, 30 uses 5, and every
		// other type uses 4.
		if (typeOfBoss == 26 || typeOfBoss == 35)
		{
			distanceAttack = 3f;
			distanceAttackNone = 3f;
		}
		else if (typeOfBoss == 36)
		{
			distanceAttack = 3.1f;
			distanceAttackNone = 3.1f;
		}
		else if (typeOfBoss == 29 || typeOfBoss == 38)
		{
			distanceAttack = 5.5f;
			distanceAttackNone = 5.5f;
		}
		else if (typeOfBoss == 30)
		{
			distanceAttack = 5f;
			distanceAttackNone = 5f;
		}
		else
		{
			distanceAttack = 4f;
			distanceAttackNone = 4f;
		}
		// The table entry for this type is the base damage. From stage 200 on it is scaled: types
		// 24 to 30 by 8, types 33 and up by 2, and all others (31, 32 and below 24) by 3. Example:
		// base 50 for type 26 at stage 250 gives 400.
		damageBoss = GameManager.damageEnemy[typeOfBoss];
		baseDamageBoss = damageBoss;
		if ((int)GameManager.stage < 200)
		{
			damageBoss = baseDamageBoss;
			isBigBoss = false;
		}
		else if (typeOfBoss >= 24 && typeOfBoss < 31)
		{
			damageBoss = baseDamageBoss * 8;
			isBigBoss = true;
		}
		else if (typeOfBoss >= 33)
		{
			damageBoss = baseDamageBoss * 2;
			isBigBoss = true;
		}
		else
		{
			damageBoss = baseDamageBoss * 3;
			isBigBoss = true;
		}
		// Health is the type's base health times the stage's multiplier, so the same boss type
		// gets tougher at later stages.
		HealthMaxBoss = (float)GameManager.healthEnemy[typeOfBoss] * GameManager.HesoHealth[(int)GameManager.stage];
		fullHealthBoss = HealthMaxBoss;
	}

	private void Update()
	{
		// Counts up every frame, even after death, and is reset only by AnimationComplete.
		currentTime += Time.deltaTime;
		if (_target == null)
		{
			// With no target, distance keeps the value left by FindPlayer's loop, or its last
			// value if no player is found.
			FindPlayer();
		}
		else
		{
			distance = Mathf.Abs(base.transform.position.x - _target.transform.position.x);
		}
		// A dead boss still tracks distance above but no longer moves or attacks.
		if (isdeath)
		{
			return;
		}
		// Walks toward the target only while idle between attacks. flipX is true when facing
		// right, and the move animation is set only if it is not already playing, so the loop is
		// not restarted each frame.
		if (!isattack && !ishurt && !isNotSkill && isComplete && !isAttacking && _target != null)
		{
			if (base.transform.position.x < _target.transform.position.x)
			{
				base.transform.Translate(Vector2.right * speed * Time.deltaTime);
				skeletonAnimationBoss.skeleton.flipX = true;
				if (skeletonAnimationBoss.AnimationName != AnimationName[0])
				{
					skeletonAnimationBoss.state.SetAnimation(0, AnimationName[0], true);
				}
			}
			else
			{
				base.transform.Translate(-Vector2.right * speed * Time.deltaTime);
				skeletonAnimationBoss.skeleton.flipX = false;
				if (skeletonAnimationBoss.AnimationName != AnimationName[0])
				{
					skeletonAnimationBoss.state.SetAnimation(0, AnimationName[0], true);
				}
			}
		}
		// isattack is set here but is not tested before attacking; the per-type helper is called
		// every frame while in range and uses currentTime to choose between idling and attacking.
		if (distance < distanceAttack && _target != null && !ishurt && !isNotSkill && isComplete)
		{
			isattack = true;
			FlipBoss();
			// Dispatch by type: below 29 and 34 to 36 use two attacks; 33, 37 and 38 have their
			// own helpers; the rest (29 to 32) use three attacks.
			if ((typeOfBoss < 29) || (typeOfBoss >= 34 && typeOfBoss <= 36))
			{
				BossHave2Attack();
				return;
			}
			if (typeOfBoss == 33)
			{
				BossDragon();
				return;
			}
			if (typeOfBoss == 37)
			{
				LastBoss();
				return;
			}
			if (typeOfBoss == 38)
			{
				LastBossDragon();
				return;
			}
			BossHave3Attack();
		}
		else if (distance > distanceAttackNone && _target != null)
		{
			isattack = false;
		}
	}

	/// <summary>
	/// Each player within 40 units overwrites _target, so the last one in the array that qualifies
	/// is chosen, not the nearest.
	/// </summary>
	private void FindPlayer()
	{
		player = GameObject.FindGameObjectsWithTag("Player");
		for (int i = 0; i < player.Length; i++)
		{
			distance = Mathf.Abs(base.transform.position.x - player[i].transform.position.x);
			if (distance < 40f)
			{
				_target = player[i];
			}
		}
	}

	/// <summary>
	/// After 1.5 seconds idle, plays attack1 when countAttack is 0 and attack2 for any other value.
	/// Before that, it stands. The non-looping attack then fires AnimationComplete, which resets
	/// currentTime and starts the wait again.
	/// </summary>
	private void BossHave2Attack()
	{
		if (currentTime > 1.5f)
		{
			isAttacking = true;
			if (countAttack == 0)
			{
				if (skeletonAnimationBoss.AnimationName != AnimationName[3])
				{
					skeletonAnimationBoss.state.SetAnimation(0, AnimationName[3], false);
				}
			}
			else if (skeletonAnimationBoss.AnimationName != AnimationName[4])
			{
				skeletonAnimationBoss.state.SetAnimation(0, AnimationName[4], false);
			}
		}
		else if (currentTime < 1.5f)
		{
			isAttacking = false;
			if (skeletonAnimationBoss.AnimationName != AnimationName[2])
			{
				skeletonAnimationBoss.state.SetAnimation(0, AnimationName[2], true);
			}
		}
	}

	/// <summary>
	/// Same timing as BossHave2Attack, with a third move: countAttack 0 gives attack1, 1 gives
	/// attack3, and anything else gives attack2.
	/// </summary>
	private void BossHave3Attack()
	{
		if (currentTime > 1.5f)
		{
			isAttacking = true;
			if (countAttack == 0)
			{
				if (skeletonAnimationBoss.AnimationName != AnimationName[3])
				{
					skeletonAnimationBoss.state.SetAnimation(0, AnimationName[3], false);
				}
			}
			else if (countAttack == 1)
			{
				if (skeletonAnimationBoss.AnimationName != AnimationName[5])
				{
					skeletonAnimationBoss.state.SetAnimation(0, AnimationName[5], false);
				}
			}
			else if (skeletonAnimationBoss.AnimationName != AnimationName[4])
			{
				skeletonAnimationBoss.state.SetAnimation(0, AnimationName[4], false);
			}
		}
		else if (currentTime < 1.5f)
		{
			isAttacking = false;
			if (skeletonAnimationBoss.AnimationName != AnimationName[2])
			{
				skeletonAnimationBoss.state.SetAnimation(0, AnimationName[2], true);
			}
		}
	}

	/// <summary>
	/// Waits 2 seconds. countAttack 0 to 3 picks attack1, skill1, skill3 or skill4x. skill3 and
	/// skill4x also play on AnimBullet.
	/// </summary>
	private void BossDragon()
	{
		if (currentTime > 2f)
		{
			isAttacking = true;
			if (countAttack == 0)
			{
				if (skeletonAnimationBoss.AnimationName != AnimationName[3])
				{
					skeletonAnimationBoss.state.SetAnimation(0, AnimationName[3], false);
				}
				return;
			}
			if (countAttack == 1)
			{
				if (skeletonAnimationBoss.AnimationName != AnimationName[6])
				{
					skeletonAnimationBoss.state.SetAnimation(0, AnimationName[6], false);
				}
				return;
			}
			if (countAttack == 2)
			{
				if (skeletonAnimationBoss.AnimationName != AnimationName[7])
				{
					skeletonAnimationBoss.state.SetAnimation(0, AnimationName[7], false);
				}
				if (AnimBullet.AnimationName != AnimationName[7])
				{
					AnimBullet.state.SetAnimation(0, AnimationName[7], false);
				}
				return;
			}
			// skill4x lowers the boss to y -1.95. AnimationComplete puts type 33 back at y -2.55.
			base.transform.position = new Vector3(base.transform.position.x, -1.95f);
			if (skeletonAnimationBoss.AnimationName != AnimationName[8])
			{
				skeletonAnimationBoss.state.SetAnimation(0, AnimationName[8], false);
			}
			if (AnimBullet.AnimationName != AnimationName[8])
			{
				AnimBullet.state.SetAnimation(0, AnimationName[8], false);
			}
		}
		else if (currentTime < 2f)
		{
			isAttacking = false;
			if (skeletonAnimationBoss.AnimationName != AnimationName[2])
			{
				skeletonAnimationBoss.state.SetAnimation(0, AnimationName[2], true);
			}
		}
	}

	/// <summary>
	/// Same 2-second pattern. Every move plays on both the boss and AnimBullet: 0 attack1, 1
	/// skill1, 2 skill3, and any other value (3) attack1 again.
	/// </summary>
	private void LastBoss()
	{
		if (currentTime > 2f)
		{
			isAttacking = true;
			if (countAttack == 0)
			{
				if (skeletonAnimationBoss.AnimationName != AnimationName[3])
				{
					skeletonAnimationBoss.state.SetAnimation(0, AnimationName[3], false);
				}
				if (AnimBullet.AnimationName != AnimationName[3])
				{
					AnimBullet.state.SetAnimation(0, AnimationName[3], false);
				}
				return;
			}
			if (countAttack == 1)
			{
				if (skeletonAnimationBoss.AnimationName != AnimationName[6])
				{
					skeletonAnimationBoss.state.SetAnimation(0, AnimationName[6], false);
				}
				if (AnimBullet.AnimationName != AnimationName[6])
				{
					AnimBullet.state.SetAnimation(0, AnimationName[6], false);
				}
				return;
			}
			if (countAttack == 2)
			{
				if (skeletonAnimationBoss.AnimationName != AnimationName[7])
				{
					skeletonAnimationBoss.state.SetAnimation(0, AnimationName[7], false);
				}
				if (AnimBullet.AnimationName != AnimationName[7])
				{
					AnimBullet.state.SetAnimation(0, AnimationName[7], false);
				}
				return;
			}
			if (skeletonAnimationBoss.AnimationName != AnimationName[3])
			{
				skeletonAnimationBoss.state.SetAnimation(0, AnimationName[3], false);
			}
			if (AnimBullet.AnimationName != AnimationName[3])
			{
				AnimBullet.state.SetAnimation(0, AnimationName[3], false);
			}
		}
		else if (currentTime < 2f)
		{
			isAttacking = false;
			if (skeletonAnimationBoss.AnimationName != AnimationName[2])
			{
				skeletonAnimationBoss.state.SetAnimation(0, AnimationName[2], true);
			}
		}
	}

	/// <summary>
	/// Like LastBoss, except that countAttack 3 plays skill4 on both skeletons.
	/// </summary>
	private void LastBossDragon()
	{
		if (currentTime > 2f)
		{
			isAttacking = true;
			if (countAttack == 0)
			{
				if (skeletonAnimationBoss.AnimationName != AnimationName[3])
				{
					skeletonAnimationBoss.state.SetAnimation(0, AnimationName[3], false);
				}
				if (AnimBullet.AnimationName != AnimationName[3])
				{
					AnimBullet.state.SetAnimation(0, AnimationName[3], false);
				}
			}
			else if (countAttack == 1)
			{
				if (skeletonAnimationBoss.AnimationName != AnimationName[6])
				{
					skeletonAnimationBoss.state.SetAnimation(0, AnimationName[6], false);
				}
				if (AnimBullet.AnimationName != AnimationName[6])
				{
					AnimBullet.state.SetAnimation(0, AnimationName[6], false);
				}
			}
			else if (countAttack == 2)
			{
				if (skeletonAnimationBoss.AnimationName != AnimationName[7])
				{
					skeletonAnimationBoss.state.SetAnimation(0, AnimationName[7], false);
				}
				if (AnimBullet.AnimationName != AnimationName[7])
				{
					AnimBullet.state.SetAnimation(0, AnimationName[7], false);
				}
			}
			else
			{
				if (skeletonAnimationBoss.AnimationName != AnimationName[9])
				{
					skeletonAnimationBoss.state.SetAnimation(0, AnimationName[9], false);
				}
				if (AnimBullet.AnimationName != AnimationName[9])
				{
					AnimBullet.state.SetAnimation(0, AnimationName[9], false);
				}
			}
		}
		else if (currentTime < 2f)
		{
			isAttacking = false;
			if (skeletonAnimationBoss.AnimationName != AnimationName[2])
			{
				skeletonAnimationBoss.state.SetAnimation(0, AnimationName[2], true);
			}
		}
	}

	/// <summary>
	/// Applies one push toward the target per attack cycle. isMove blocks repeats until
	/// AnimationComplete clears it and zeroes the velocity.
	/// </summary>
	private void MoveBoss(float _count)
	{
		if (!isMove)
		{
			if (base.transform.position.x < _target.transform.position.x)
			{
				GetComponent<Rigidbody2D>().AddForce(Vector2.right * _count);
			}
			else
			{
				GetComponent<Rigidbody2D>().AddForce(-Vector2.right * _count);
			}
			isMove = true;
		}
	}

	/// <summary>
	/// Returns early only when the state's string form equals "stand" or "move", so the looping
	/// idle and walk animations do not end a cycle. Any other finished animation clears the busy
	/// flags and rolls the next move.
	/// </summary>
	private void AnimationComplete(Spine.AnimationState state, int trackIndex, int count)
	{
		if (!(state.ToString() != AnimationName[2]) || !(state.ToString() != AnimationName[0]))
		{
			return;
		}
		ishurt = false;
		isAttacking = false;
		isComplete = true;
		isNotSkill = false;
		currentTime = 0f;
		isMove = false;
		if (typeOfBoss < 28)
		{
			// Random.Range with int arguments excludes the upper bound: types below 28 get 0 or 1,
			// types 33, 37 and 38 get 0 to 3, and all others get 0 to 2.
			countAttack = UnityEngine.Random.Range(0, 2);
		}
		else if (typeOfBoss == 33)
		{
			base.transform.position = new Vector3(base.transform.position.x, -2.55f);
			countAttack = UnityEngine.Random.Range(0, 4);
			if (AnimBullet.AnimationName != AnimationName[2])
			{
				AnimBullet.state.SetAnimation(0, AnimationName[2], true);
			}
		}
		else if (typeOfBoss == 37 || typeOfBoss == 38)
		{
			countAttack = UnityEngine.Random.Range(0, 4);
			if (AnimBullet.AnimationName != AnimationName[2])
			{
				AnimBullet.state.SetAnimation(0, AnimationName[2], true);
			}
		}
		else
		{
			countAttack = UnityEngine.Random.Range(0, 3);
		}
		// Zeroing velocity ends any MoveBoss push. It is skipped after death, when the Rigidbody2D
		// may already be destroyed.
		if (!isdeath)
		{
			GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		}
	}

	/// <summary>
	/// Damage is applied here, at the frames marked by Spine events, rather than when an attack
	/// starts. "hit" acts only during attack1, "skill" acts for every type-specific move, and
	/// "sound" is used only by type 33's skill1.
	/// </summary>
	private void ActiveSkill(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		if (e.ToString() == "hit")
		{
			if (!(state.ToString() == "attack1"))
			{
				return;
			}
			// Melee types check distance at the event frame, so a player who stepped out of range
			// after the attack started takes no damage.
			if (typeOfBoss <= 28 && typeOfBoss != 26)
			{
				if (distance < distanceAttackNone)
				{
					_target.GetComponent<PlayerController>().get_HitEnemy(damageBoss, base.gameObject, true);
				}
				return;
			}
			if (typeOfBoss == 26)
			{
				if (distance < distanceAttackNone)
				{
					if (base.transform.position.x < _target.transform.position.x)
					{
						UnityEngine.Object.Instantiate(eff2Boss2, _target.transform.position + new Vector3(0f, 1.2f, 0f), Quaternion.identity);
					}
					else
					{
						GameObject effect = UnityEngine.Object.Instantiate(eff2Boss2, _target.transform.position + new Vector3(0f, 1.2f, 0f), Quaternion.identity);
						effect.transform.localScale = new Vector3(-1f, 1f, 1f);
					}
					_target.GetComponent<PlayerController>().get_HitEnemy(damageBoss, base.gameObject, true);
				}
			}
			else if (typeOfBoss == 29)
			{
				// The witch type always fires a projectile during attack1, at any distance. The
				// projectile carries the damage and shooter reference instead of hitting directly.
				if (base.transform.position.x < _target.transform.position.x)
				{
					GameObject bulletRight = UnityEngine.Object.Instantiate(bulletWitch1, base.transform.position + new Vector3(0.5f, 1.2f, 0f), Quaternion.identity);
					bulletRight.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 600f);
					bulletRight.GetComponent<ProjectileController>().damage = damageBoss;
					bulletRight.GetComponent<ProjectileController>().targetShoot = base.gameObject;
					return;
				}
				GameObject bulletLeft = UnityEngine.Object.Instantiate(bulletWitch1, base.transform.position + new Vector3(-0.5f, 1.2f, 0f), Quaternion.identity);
				bulletLeft.GetComponent<Rigidbody2D>().AddForce(-Vector2.right * 600f);
				bulletLeft.GetComponent<ProjectileController>().damage = damageBoss;
				bulletLeft.GetComponent<ProjectileController>().targetShoot = base.gameObject;
			}
			else if (typeOfBoss == 30)
			{
				// Spawns a visual 3 units ahead on the facing side, mirrored when facing right,
				// and also deals direct damage if the target is in range.
				if (base.transform.position.x < _target.transform.position.x)
				{
					GameObject bullet = UnityEngine.Object.Instantiate(bulletBoss7, base.transform.position + new Vector3(3f, 0f, 0f), Quaternion.identity);
					bullet.transform.localScale = new Vector3(-1f, 1f, 1f);
				}
				else
				{
					UnityEngine.Object.Instantiate(bulletBoss7, base.transform.position + new Vector3(-3f, 0f, 0f), Quaternion.identity);
				}
				if (distance < distanceAttackNone)
				{
					_target.GetComponent<PlayerController>().get_HitEnemy(damageBoss, base.gameObject, true);
				}
			}
			else if (typeOfBoss == 32 || typeOfBoss == 34 || typeOfBoss == 37 || typeOfBoss == 38 || typeOfBoss == 35)
			{
				if (distance < distanceAttackNone)
				{
					_target.GetComponent<PlayerController>().get_HitEnemy(damageBoss * 2, base.gameObject, true);
				}
			}
			else if (typeOfBoss == 33 && state.ToString() == "attack1")
			{
				if (base.transform.position.x < _target.transform.position.x)
				{
					GameObject bullet = UnityEngine.Object.Instantiate(bulletDragon2, base.transform.position + new Vector3(4.3f, 2f, 0f), Quaternion.identity);
					bullet.transform.localScale = new Vector3(-1f, 1f, 1f);
				}
				else
				{
					UnityEngine.Object.Instantiate(bulletDragon2, base.transform.position + new Vector3(-4.3f, 2f, 0f), Quaternion.identity);
				}
				// Type 33 uses a fixed 5.2 reach here instead of its 4-unit attack range.
				if (distance < 5.2f)
				{
					_target.GetComponent<PlayerController>().get_HitEnemy(damageBoss, base.gameObject, true);
				}
			}
		}
		else
		{
			if (!(e.ToString() == "skill"))
			{
				// Type 33's skill1 reuses the attack1 pattern: a projectile toward the facing side
				// and a hit within 5.2 units.
				if (!(e.ToString() == "sound") || typeOfBoss != 33 || !(state.ToString() == "skill1"))
				{
					return;
				}
				if (base.transform.position.x < _target.transform.position.x)
				{
					GameObject bullet = UnityEngine.Object.Instantiate(bulletDragon2, base.transform.position + new Vector3(4.3f, 2f, 0f), Quaternion.identity);
					bullet.transform.localScale = new Vector3(-1f, 1f, 1f);
				}
				else
				{
					UnityEngine.Object.Instantiate(bulletDragon2, base.transform.position + new Vector3(-4.3f, 2f, 0f), Quaternion.identity);
				}
				if (distance < 5.2f)
				{
					_target.GetComponent<PlayerController>().get_HitEnemy(damageBoss, base.gameObject, true);
				}
				return;
			}
			// For basic melee types, any skill event deals double damage in range, whichever move
			// fired it.
			if (typeOfBoss <= 28 && typeOfBoss != 26)
			{
				if (distance < distanceAttackNone)
				{
					_target.GetComponent<PlayerController>().get_HitEnemy(damageBoss * 2, base.gameObject, true);
				}
				return;
			}
			if (typeOfBoss == 26)
			{
				if (!(distance < distanceAttackNone))
				{
					return;
				}
				// Type 26: every skill event in range deals triple damage, and only attack2 adds
				// the effect above the target.
				if (state.ToString() == "attack2")
				{
					UnityEngine.Object.Instantiate(effBoss2, _target.transform.position + new Vector3(0.4f, 1.5f, 0f), Quaternion.identity);
				}
				_target.GetComponent<PlayerController>().get_HitEnemy(damageBoss * 3, base.gameObject, true);
			}
			else if (typeOfBoss == 29)
			{
				// attack2 launches the skill projectile at double damage. Any other move fires the
				// regular bullet, also at double damage.
				if (state.ToString() == "attack2")
				{
					if (base.transform.position.x < _target.transform.position.x)
					{
						GameObject skill = UnityEngine.Object.Instantiate(skillWitch, base.transform.position + new Vector3(0.6f, 1.2f, 0f), Quaternion.identity);
						skill.transform.localScale = new Vector3(-1f, 1f, 1f);
						skill.GetComponent<ProjectileController>().damage = damageBoss * 2;
						skill.GetComponent<ProjectileController>().targetShoot = base.gameObject;
					}
					else
					{
						GameObject skill = UnityEngine.Object.Instantiate(skillWitch, base.transform.position + new Vector3(-0.6f, 1.2f, 0f), Quaternion.identity);
						skill.GetComponent<ProjectileController>().damage = damageBoss * 2;
						skill.GetComponent<ProjectileController>().targetShoot = base.gameObject;
					}
				}
				else if (base.transform.position.x < _target.transform.position.x)
				{
					GameObject bullet = UnityEngine.Object.Instantiate(bulletWitch1, base.transform.position + new Vector3(0.5f, 1.2f, 0f), Quaternion.identity);
					bullet.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 600f);
					bullet.GetComponent<ProjectileController>().damage = damageBoss * 2;
					bullet.GetComponent<ProjectileController>().targetShoot = base.gameObject;
				}
				else
				{
					GameObject bullet = UnityEngine.Object.Instantiate(bulletWitch1, base.transform.position + new Vector3(-0.5f, 1.2f, 0f), Quaternion.identity);
					bullet.GetComponent<Rigidbody2D>().AddForce(-Vector2.right * 600f);
					bullet.GetComponent<ProjectileController>().damage = damageBoss * 2;
					bullet.GetComponent<ProjectileController>().targetShoot = base.gameObject;
				}
			}
			else if (typeOfBoss == 30)
			{
				// attack2 spawns the skill at the target's x on the ground line (y -2.05). Other
				// moves launch a slower wave 3 units ahead with a 200 push.
				if (state.ToString() == "attack2")
				{
					GameObject skill = UnityEngine.Object.Instantiate(skillBoss7, new Vector3(_target.transform.position.x, -2.05f, 0f), Quaternion.identity);
					skill.GetComponent<ProjectileController>().damage = damageBoss * 2;
					skill.GetComponent<ProjectileController>().targetShoot = base.gameObject;
				}
				else if (base.transform.position.x < _target.transform.position.x)
				{
					GameObject skill = UnityEngine.Object.Instantiate(skillBoss72, base.transform.position + new Vector3(3f, 0f, 0f), Quaternion.identity);
					skill.transform.localScale = new Vector3(-1f, 1f, 1f);
					skill.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 200f);
					skill.GetComponent<ProjectileController>().damage = damageBoss * 2;
					skill.GetComponent<ProjectileController>().targetShoot = base.gameObject;
				}
				else
				{
					GameObject skill = UnityEngine.Object.Instantiate(skillBoss72, base.transform.position + new Vector3(-3f, 0f, 0f), Quaternion.identity);
					skill.GetComponent<Rigidbody2D>().AddForce(-Vector2.right * 200f);
					skill.GetComponent<ProjectileController>().damage = damageBoss * 2;
					skill.GetComponent<ProjectileController>().targetShoot = base.gameObject;
				}
			}
			else if (typeOfBoss == 31)
			{
				// Each move of this type has its own multiplier, and the damage order does not
				// follow the animation numbers: attack2 does 1x, attack1 2x and attack3 3x.
				if (distance < distanceAttackNone)
				{
					if (state.ToString() == "attack2")
					{
						_target.GetComponent<PlayerController>().get_HitEnemy(damageBoss, base.gameObject, true);
					}
					else if (state.ToString() == "attack1")
					{
						_target.GetComponent<PlayerController>().get_HitEnemy(damageBoss * 2, base.gameObject, true);
					}
					else if (state.ToString() == "attack3")
					{
						_target.GetComponent<PlayerController>().get_HitEnemy(damageBoss * 3, base.gameObject, true);
					}
				}
			}
			else if (typeOfBoss == 32)
			{
				// attack2 fires a projectile worth 4x damage at any range. Other moves do 2x melee
				// only in range.
				if (state.ToString() == "attack2")
				{
					if (base.transform.position.x < _target.transform.position.x)
					{
						GameObject bullet = UnityEngine.Object.Instantiate(bulletBoss9, base.transform.position + new Vector3(0.6f, 1.2f, 0f), Quaternion.identity);
						bullet.transform.localScale = new Vector3(-1f, 1f, 1f);
						bullet.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 600f);
						bullet.GetComponent<ProjectileController>().damage = damageBoss * 4;
						bullet.GetComponent<ProjectileController>().targetShoot = base.gameObject;
					}
					else
					{
						GameObject bullet = UnityEngine.Object.Instantiate(bulletBoss9, base.transform.position + new Vector3(-0.6f, 1.2f, 0f), Quaternion.identity);
						bullet.GetComponent<Rigidbody2D>().AddForce(-Vector2.right * 600f);
						bullet.GetComponent<ProjectileController>().damage = damageBoss * 4;
						bullet.GetComponent<ProjectileController>().targetShoot = base.gameObject;
					}
				}
				else if (distance < distanceAttackNone)
				{
					_target.GetComponent<PlayerController>().get_HitEnemy(damageBoss * 2, base.gameObject, true);
				}
			}
			else if (typeOfBoss == 33)
			{
				if (state.ToString() == "skill4x")
				{
					if (distance < distanceAttackNone)
					{
						_target.GetComponent<PlayerController>().get_HitEnemy(damageBoss * 2, base.gameObject, true);
					}
				}
				else if (state.ToString() == "skill3" && distance < distanceAttackNone)
				{
					_target.GetComponent<PlayerController>().get_HitEnemy(damageBoss, base.gameObject, true);
				}
			}
			else if (typeOfBoss == 34 || typeOfBoss == 35)
			{
				if (distance < distanceAttackNone)
				{
					_target.GetComponent<PlayerController>().get_HitEnemy(damageBoss * 2, base.gameObject, true);
				}
			}
			else if (typeOfBoss == 36)
			{
				// Type 36 lunges toward the target with a 550 push before checking the hit.
				MoveBoss(550f);
				if (distance < distanceAttackNone)
				{
					_target.GetComponent<PlayerController>().get_HitEnemy(damageBoss * 2, base.gameObject, true);
				}
			}
			else if (typeOfBoss == 37)
			{
				if (state.ToString() == "skill1")
				{
					if (distance < distanceAttackNone)
					{
						_target.GetComponent<PlayerController>().get_HitEnemy(damageBoss * 2, base.gameObject, true);
					}
				}
				else if (state.ToString() == "skill3" && distance < distanceAttackNone)
				{
					_target.GetComponent<PlayerController>().get_HitEnemy(damageBoss * 3, base.gameObject, true);
				}
			}
			else
			{
				if (typeOfBoss != 38)
				{
					return;
				}
				// The final dragon's reaches differ by move. skill1 reaches 6 (5.5 + 0.5). skill3
				// and skill4 reach 7.5, with integer damage: for 101, skill3 does 50 and skill4
				// does 151.
				if (state.ToString() == "skill1")
				{
					if (distance < distanceAttackNone + 0.5f)
					{
						_target.GetComponent<PlayerController>().get_HitEnemy(damageBoss * 2, base.gameObject, true);
					}
				}
				else if (state.ToString() == "skill3")
				{
					if (distance < 7.5f)
					{
						_target.GetComponent<PlayerController>().get_HitEnemy(damageBoss / 2, base.gameObject, true);
					}
				}
				else if (state.ToString() == "skill4")
				{
					if (!(distance < 7.5f))
					{
						return;
					}
					_target.GetComponent<PlayerController>().get_HitEnemy(damageBoss * 3 / 2, base.gameObject, true);
				}
			}
		}
	}

	/// <summary>
	/// wayMove sets how the hit is shown: only 1 can crit, any non-zero value adds sound, combo and
	/// blood splash, and 4 also knocks the boss back. 0 is used for reflected damage from
	/// returnDamage.
	/// </summary>
	public void Hit_Player(int damage, int wayMove)
	{
		if (GameManager.isCrit)
		{
			increaseCrit = 100;
		}
		else
		{
			increaseCrit = 0;
		}
		// The crit chance is CritPlayer percent, plus 100 while GameManager.isCrit is set. The
		// roll is 0 to 99, and a crit needs roll >= 100 - chance. Example: a chance of 20 crits on
		// rolls 80 to 99, or 20 percent. With isCrit set, the threshold is at most 0, so every hit
		// crits.
		if ((float)GameManager.CritPlayer + (float)increaseCrit > 0f && wayMove == 1)
		{
			rdCrit = UnityEngine.Random.Range(0, 100);
			if ((float)rdCrit >= 100f - ((float)GameManager.CritPlayer + (float)increaseCrit))
			{
				currentDmg = damage * 2;
			}
			else
			{
				currentDmg = damage;
			}
		}
		else
		{
			currentDmg = damage;
		}
		HealthMaxBoss -= currentDmg;
		// The bar moves by the hit as a fraction of full health, because fullHealthBoss still
		// holds the starting maximum from SetDataBoss. HealthMaxBoss is what is reduced and tested
		// for death. Example: a maximum of 1000 and a 250 hit shift the clip x left by 0.25.
		healthClipBoss.ClipRect = new Rect(healthClipBoss.ClipRect.x - (float)currentDmg / fullHealthBoss, 0f, 1f, 1f);
		// Feedback is skipped without a target or after death. The damage number is shown as a
		// negative value.
		if (_target != null && !isdeath)
		{
			if ((int)GameManager.BonusLifesteal > 0)
			{
				_target.GetComponent<PlayerController>().LifeSteal();
			}
			if (wayMove != 0)
			{
				AudioController.Instance.SoundBlood();
				_target.GetComponent<PlayerController>().InstanceCombo();
				GameObject bloodSplash = UnityEngine.Object.Instantiate(blood, base.transform.position + new Vector3(0f, 1.2f, 0f), blood.transform.rotation);
				UnityEngine.Object.Destroy(bloodSplash, 0.8f);
			}
			GameObject damageNumber = UnityEngine.Object.Instantiate(systemBlood, base.transform.position + new Vector3(0f, 2.5f, 0f), Quaternion.identity);
			damageNumber.GetComponent<TextmeshBlood>().Blood = -currentDmg;
		}
		// !isdeath makes the death block run only once, even if more hits arrive while the body
		// fades.
		if (HealthMaxBoss <= 0f && !isdeath)
		{
			isdeath = true;
			GameManager.isWin = true;
			GameManager.MaxClip[2]++;
			GameManager.MaxClipDaily[0]++;
			barHealth.SetActive(value: false);
			GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[2], loop: true);
			// Both tiers drop 20 coins. Big bosses add 4 items and a 20 percent jewel chance; the
			// rest add 2 items and a 30 percent chance.
			if (isBigBoss)
			{
				StartCoroutine(InstanceCoinDrop());
				StartCoroutine(InstanceItemSLL());
				int jewelRoll = UnityEngine.Random.Range(0, 100);
				if (jewelRoll < 20)
				{
					InstanceJewels();
				}
			}
			else
			{
				StartCoroutine(InstanceCoinDrop());
				StartCoroutine(InstanceItem());
				int jewelRoll = UnityEngine.Random.Range(0, 100);
				if (jewelRoll < 30)
				{
					InstanceJewels();
				}
			}
			// The collider is disabled so the corpse no longer takes hits or blocks players.
			GetComponent<Collider2D>().enabled = false;
			UnityEngine.Object.Destroy(GetComponent<Rigidbody2D>());
			if (_target != null)
			{
				// Types other than 24 and 30 that are below 34 use ExplosionRagdoll2D, told which
				// side the target is on. The others use a Spine ragdoll thrown up and away from
				// the target with a random 10000 to 10999 force.
				if (typeOfBoss != 24 && typeOfBoss != 30 && typeOfBoss < 34)
				{
					if (base.transform.position.x < _target.transform.position.x)
					{
						GetComponent<ExplosionRagdoll2D>().isLeft = true;
					}
					else
					{
						GetComponent<ExplosionRagdoll2D>().isLeft = false;
					}
					GetComponent<Rigidbody2D>().isKinematic = true;
					GetComponent<ExplosionRagdoll2D>().Apply();
				}
				else
				{
					GetComponent<SkeletonRagdoll2D>().Apply();
					GetComponent<SkeletonRagdoll2D>().gravityScale = 1f;
					if (base.transform.position.x < _target.transform.position.x)
					{
						GetComponent<SkeletonRagdoll2D>().RootRigidbody.AddForce(new Vector2(-0.7f, 1.3f) * UnityEngine.Random.Range(10000, 11000));
					}
					else
					{
						GetComponent<SkeletonRagdoll2D>().RootRigidbody.AddForce(new Vector2(0.7f, 1.3f) * UnityEngine.Random.Range(10000, 11000));
					}
				}
			}
			// The fade starts 1.5 seconds after death, so the ragdoll plays first.
			Invoke("changeColor", 1.5f);
			if (this.EnemyKilled != null)
			{
				this.EnemyKilled(this, EventArgs.Empty);
			}
		}
		// Knockback for wayMove 4: the boss slides over 0.55 seconds to a point 6 units from the
		// target, on the side it was already on.
		if (!isdeath && wayMove == 4 && _target != null)
		{
			if (base.transform.position.x < _target.transform.position.x)
			{
				TweenSettingsExtensions.SetEase(ShortcutExtensions.DOMoveX(base.transform, _target.transform.position.x - 6f, 0.55f, snapping: false), Ease.Linear);
			}
			else
			{
				TweenSettingsExtensions.SetEase(ShortcutExtensions.DOMoveX(base.transform, _target.transform.position.x + 6f, 0.55f, snapping: false), Ease.Linear);
			}
		}
	}

	/// <summary>
	/// Lowers skeleton alpha by 0.05 every 0.1 seconds. Starting from full alpha 1, it drops below
	/// 0 after about 21 steps (roughly two seconds), then the object is destroyed and removed from
	/// GameManager.AllEnemy.
	/// </summary>
	private void changeColor()
	{
		skeletonAnimationBoss.skeleton.a -= 0.05f;
		Invoke("changeColor", 0.1f);
		if ((double)skeletonAnimationBoss.skeleton.a < 0.0)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			GameManager.AllEnemy.Remove(base.gameObject);
		}
	}

	/// <summary>
	/// The boss faces the target, with flipX true meaning facing right. Types 33, 37 and 38 mirror
	/// AnimBullet as well, since their moves also play on that skeleton.
	/// </summary>
	private void FlipBoss()
	{
		if (base.transform.position.x < _target.transform.position.x)
		{
			skeletonAnimationBoss.skeleton.flipX = true;
			if (typeOfBoss == 33 || typeOfBoss == 37 || typeOfBoss == 38)
			{
				AnimBullet.skeleton.flipX = true;
			}
		}
		else
		{
			skeletonAnimationBoss.skeleton.flipX = false;
			if (typeOfBoss == 33 || typeOfBoss == 37 || typeOfBoss == 38)
			{
				AnimBullet.skeleton.flipX = false;
			}
		}
	}

	/// <summary>
	/// Launches 20 coins upward from just above the boss, 0.005 seconds apart, each with a random
	/// sideways spread so they scatter.
	/// </summary>
	private IEnumerator InstanceCoinDrop()
	{
		Vector3 posInstance = base.transform.position + new Vector3(0f, 0.5f, 0f);
		for (int i = 0; i < 20; i++)
		{
			GameObject co = UnityEngine.Object.Instantiate(coin, posInstance, Quaternion.identity);
			co.GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(-0.4f, 0.4f), UnityEngine.Random.Range(1.5f, 2f)) * 380f);
			yield return new WaitForSeconds(0.005f);
		}
	}

	private IEnumerator InstanceItem()
	{
		for (int i = 0; i < 2; i++)
		{
			GameObject item = UnityEngine.Object.Instantiate(ItemDrop, base.transform.position + new Vector3(0f, 0.8f, 0f), Quaternion.identity);
			// The int Range gives item types 0 to 4.
			int type = UnityEngine.Random.Range(0, 5);
			item.GetComponent<ItemDropController>().typesItemDrop = type;
			item.GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(-0.7f, 0.7f), UnityEngine.Random.Range(1.5f, 2f)) * 450f);
			yield return new WaitForSeconds(0.005f);
		}
	}

	/// <summary>
	/// Same as InstanceItem but drops 4 items. Used only for big bosses.
	/// </summary>
	private IEnumerator InstanceItemSLL()
	{
		for (int i = 0; i < 4; i++)
		{
			GameObject item = UnityEngine.Object.Instantiate(ItemDrop, base.transform.position + new Vector3(0f, 0.8f, 0f), Quaternion.identity);
			int type = UnityEngine.Random.Range(0, 5);
			item.GetComponent<ItemDropController>().typesItemDrop = type;
			item.GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(-0.7f, 0.7f), UnityEngine.Random.Range(1.5f, 2f)) * 450f);
			yield return new WaitForSeconds(0.005f);
		}
	}

	private void InstanceJewels()
	{
		GameObject jewel = UnityEngine.Object.Instantiate(Jewels, base.transform.position + new Vector3(0f, 0.8f, 0f), Quaternion.identity);
		// Jewel types are 0 to 3. The launch matches the coin spread.
		int typeOfItem = UnityEngine.Random.Range(0, 4);
		jewel.GetComponent<JewelDropController>().typeOfItem = typeOfItem;
		jewel.GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(-0.4f, 0.4f), UnityEngine.Random.Range(1.5f, 2f)) * 380f);
	}

	/// <summary>
	/// Reflected damage is raised to at least 50 (for example, 12 becomes 50) and passed with
	/// wayMove 0, so it cannot crit and shows no blood or combo.
	/// </summary>
	public void returnDamage(int currentDame)
	{
		if (currentDame < 50)
		{
			currentDame = 50;
		}
		Hit_Player(currentDame, 0);
	}
}
