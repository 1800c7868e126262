/*
 * Runs a networked boss enemy for a Photon PVP match. Only the master client runs the AI: it picks
 * the nearest player by horizontal distance, walks toward it, and picks an attack animation from
 * the boss type and a random counter. Spine animation events then deal damage or spawn projectiles
 * at the right frame. Every other client only plays what the master serialises: the pending
 * animation name, its loop flag, the facing and the current health. Hits from any client go to the
 * master by RPC, and the death sequence runs wherever health reaches zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Photon;
using Spine.Unity;
using Spine.Unity.Modules;
using UnityEngine;

/// <summary>
/// One component covers every boss type. typeOfBoss picks the attack range, damage scaling, attack
/// pattern, hit reactions and death ragdoll through numeric checks spread across the methods below.
/// </summary>
public class BossControllerPVP : Photon.MonoBehaviour
{
    /// <summary>
    /// _player holds only the "Player"-tagged objects from the last search. _target is the player
    /// currently chased. It is null when no one is in reach, and Update then searches again.
    /// </summary>
    GameObject[] _player;
    GameObject _target;
    float distance;
    public float speed;
    /// <summary>
    /// Reach inside which an attack starts. SetDataBoss gives it the same value as
    /// distanceAttackNone for every type.
    /// </summary>
    float distanceAttack;
    /// <summary>
    /// Past this horizontal distance the target is dropped. It is also the reach for most melee
    /// hits in ActiveSkill.
    /// </summary>
    float distanceAttackNone;
    public int typeOfBoss;

    public int damageBoss;
    /// <summary>
    /// Random choice of the next attack, rolled again in AnimationComplete. Its range depends on
    /// typeOfBoss, and each attack method maps it to an animation.
    /// </summary>
    int countAttack;
    public float HealthMaxBoss;
    bool isattack;
    bool ishurt;
    bool isdeath;
    bool isNotSkill;
    bool isSkill;
    bool isAttacking;

    SkeletonAnimation skeletonAnimationBoss;
    /// <summary>
    /// Seconds since the last non-idle animation finished. The attack methods compare it to 1.5 or
    /// 2 seconds as a cooldown.
    /// </summary>
    float currentTime;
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
    /// Health at spawn, kept so the health bar can be drawn as a fraction of it.
    /// </summary>
    float fullHealthBoss;
    public tk2dClippedSprite healthClipBoss;
    public GameObject barHealth;
    /// <summary>
    /// Last crit roll, 0 to 99, compared in HitCallMaster against the attacker's crit chance.
    /// </summary>
    int rdCrit;
    int currentDmg;
    int increaseCrit;
    /// <summary>
    /// Every player that can be targeted, with both tags, rebuilt by Init before each target
    /// search.
    /// </summary>
    List<GameObject> _players = new List<GameObject>();
    /// <summary>
    /// Starts true and is required by both the movement and the attack checks in Update.
    /// </summary>
    bool isComplete = true;
    /// <summary>
    /// The indices are used directly: 0 move, 2 stand, 3 to 5 the basic attacks, 6 to 9 the skills.
    /// Reordering this array changes every boss's behaviour.
    /// </summary>
    private readonly string[] AnimationName =
    {
        "move",
        "hit",
        "stand",
        "attack1",
        "attack2",
        "attack3",
        "skill1",
        "skill3",
        "skill4x",
        "skill4"
    };

    /// <summary>
    /// Animation the master wants played. It is written by SetAnim, serialised to other clients,
    /// and started by SetAnimNet on every client. Empty means nothing is requested yet.
    /// </summary>
    private string _animName = string.Empty;
    /// <summary>
    /// Second skeleton for the effects of the dragon and last-boss types (33, 37, 38). It is driven
    /// in step with the boss's own animation.
    /// </summary>
    public SkeletonAnimation AnimBullet;

    public GameObject coin;
    public GameObject ItemDrop;
    public GameObject Jewels;
    int baseDamageBoss;
    /// <summary>
    /// Set when the boss damage is scaled for stages of 200 and above.
    /// </summary>
    bool isBigBoss;
    /// <summary>
    /// Keeps MoveBoss to one push per attack. AnimationComplete clears it.
    /// </summary>
    bool isMove;
    bool _isLoop;
    /// <summary>
    /// Facing, true when the target is to the right. It is serialised and applied to the skeleton's
    /// flipX on every client.
    /// </summary>
    bool isFlip;

    /// <summary>
    /// Raised once, from CheckDealth, when health first drops to zero or below on this client.
    /// </summary>
    public event EventHandler EnemyKilled;

    /// <summary>
    /// Only the master collects the player list and clears the death flag when the object is
    /// re-enabled, because only the master runs the AI.
    /// </summary>
    void OnEnable()
    {
        if (PhotonNetwork.isMasterClient)
        {
            Init();
            isdeath = false;
        }
    }

    /// <summary>
    /// Clears and rebuilds _players, so repeated calls never add a player twice.
    /// </summary>
    private void Init()
    {
        _players.Clear();
        _player = GameObject.FindGameObjectsWithTag("Player");
        GameObject[] _pvpPlayers = GameObject.FindGameObjectsWithTag("PlayerPVP");
        for (int i = 0; i < _player.Length; i++)
        {
            _players.Add(_player[i]);
        }

        for (int j = 0; j < _pvpPlayers.Length; j++)
        {
            _players.Add(_pvpPlayers[j]);
        }
    }

    /// <summary>
    /// Hooks Spine callbacks. AnimationComplete ends an attack and ActiveSkill applies the hit on
    /// animation events. The per-type stats must be set before Update uses them.
    /// </summary>
    void Start()
    {
        skeletonAnimationBoss = GetComponent<SkeletonAnimation>();
        skeletonAnimationBoss.state.Complete += AnimationComplete;
        skeletonAnimationBoss.state.Event += ActiveSkill;
        // Resets the skeleton to its setup pose each time an animation starts, so bones keyed by
        // the previous animation don't carry over.
        skeletonAnimationBoss.state.Start += delegate(Spine.AnimationState a, int b)
        {
            skeletonAnimationBoss.skeleton.SetToSetupPose();
        };
        SetDataBoss();

        // Registers the boss in the shared enemy list. changeColor removes it again when the
        // fade-out ends.
        GameManager.AllEnemy.Add(this.gameObject);
    }

    /// <summary>
    /// Fills in the reach and damage from typeOfBoss and the current stage. For example, types 29
    /// and 38 get 5.5, type 30 gets 5, and any type not named here gets 4.
    /// </summary>
    private void SetDataBoss()
    {
        if (typeOfBoss == 26 || typeOfBoss == 35)
        {
            distanceAttack = 3.0f;
            distanceAttackNone = 3.0f;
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
            distanceAttackNone = 5;
        }
        else
        {
            distanceAttack = 4.0f;
            distanceAttackNone = 4.0f;
        }

        // GameManager.damageEnemy and healthEnemy are indexed by typeOfBoss, so every type used
        // here needs an entry in both arrays.
        damageBoss = GameManager.damageEnemy[typeOfBoss];
        baseDamageBoss = damageBoss;
        // From stage 200 on, damage is scaled. With a base of 100, types 24 to 30 deal 800, types
        // 33 and up deal 200, and all others (below 24, or 31 and 32) deal 300.
        if ((int) GameManager.stage < 200)
        {
            damageBoss = baseDamageBoss;
            isBigBoss = false;
        }
        else
        {
            if (typeOfBoss >= 24 && typeOfBoss < 31)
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
        }

        // Health is the type's base health times a per-stage multiplier. For example, a base of
        // 1000 with a multiplier of 1.5 gives 1500.
        HealthMaxBoss = (float) GameManager.healthEnemy[typeOfBoss] *
                        GameManager.HesoHealth[(int) GameManager.stage];
        fullHealthBoss = HealthMaxBoss;
    }

    /// <summary>
    /// Each frame, every client applies the synced animation and facing first. The master then
    /// updates the cooldown timer and target, moves the boss and starts attacks.
    /// </summary>
    void Update()
    {
        SetAnimNet();
        if (PhotonNetwork.isMasterClient)
        {
            // Grows until AnimationComplete resets it after an attack or hurt animation. The idle
            // and move animations don't reset it.
            currentTime = currentTime + Time.deltaTime;

            if (_target == null)
            {
                FindPlayer();
            }
            else
            {
                // Only horizontal distance counts, so height differences never change reach. When
                // a target was just found, distance was already set by FindPlayer.
                distance = Mathf.Abs(transform.position.x - _target.transform.position.x);
                // The target is dropped when it gets beyond reach or its player's health is zero
                // or below. The next frame then searches again.
                if (distance > distanceAttackNone || _target.GetComponent<PlayerPVP>().HealthMaxPlayer <= 0)
                {
                    _target = null;
                }
            }

            if (_target != null && !isdeath)
            {
                // The boss walks only while no attack, hurt, skill or attack animation is running.
                // It moves speed units per second toward the target's side and faces it.
                if (!isattack && !ishurt && !isNotSkill && isComplete && !isAttacking)
                {
                    if (transform.position.x < _target.transform.position.x)
                    {
                        transform.Translate(Vector2.right * speed * Time.deltaTime);
                        isFlip = true;
                        SetAnim(AnimationName[0], true);
                    }
                    else
                    {
                        transform.Translate(-Vector2.right * speed * Time.deltaTime);
                        isFlip = false;
                        SetAnim(AnimationName[0], true);
                    }
                }

                // This check is made every frame while the target is in reach. The attack methods
                // then choose between the idle pose and an attack from the cooldown timer, so
                // calling them again while an attack plays changes nothing.
                if (distance < distanceAttack && _target != null && ishurt == false && !isNotSkill && isComplete)
                {
                    isattack = true;
                    FlipBoss();
                    // Which attack pattern runs: types below 29 and 34 to 36 use two attacks, 33
                    // the dragon, 37 and 38 the last-boss sets, and the remaining types (29 to 32)
                    // three attacks.
                    if (typeOfBoss < 29 || (typeOfBoss >= 34 && typeOfBoss <= 36))
                        BossHave2Attack();
                    else if (typeOfBoss == 33)
                        BossDragon();
                    else if (typeOfBoss == 37)
                        LastBoss();
                    else if (typeOfBoss == 38)
                        LastBossDragon();

                    else BossHave3Attack();
                }
                else if (distance > distanceAttackNone && _target != null)
                {
                    isattack = false;
                }
            }
        }
    }

    /// <summary>
    /// Picks the closest player by horizontal distance among those nearer than 40 units. If none
    /// qualifies, _target stays as it was and distance becomes 40.
    /// </summary>
    void FindPlayer()
    {
        Init();
        // Upper limit on search reach, lowered to each closer candidate as the loop runs.
        float tempDistance = 40f;
        for (int i = 0; i < _players.Count; i++)
        {
            distance = Mathf.Abs(transform.position.x - _players[i].transform.position.x);
            if (distance < tempDistance)
            {
                _target = _players[i];
                tempDistance = distance;
            }
        }
        // Leaves distance holding the chosen player's gap, so Update can test attack range in the
        // same frame.
        distance = tempDistance;
    }

    /// <summary>
    /// After a 1.5 second cooldown, plays attack1 when countAttack is 0 and attack2 otherwise. Type
    /// 28 rolls 0 to 2, so it gets attack2 two times in three.
    /// </summary>
    void BossHave2Attack()
    {
        // Before the cooldown ends, the boss stands idle in place. At exactly 1.5 neither branch
        // runs and the current request is kept.
        if (currentTime > 1.5f)
        {
            isAttacking = true;
            if (countAttack == 0)
            {
                SetAnim(AnimationName[3], false);
            }
            else
            {
                SetAnim(AnimationName[4], false);
            }
        }
        else if (currentTime < 1.5f)
        {
            isAttacking = false;
            SetAnim(AnimationName[2], true);
        }
    }

    void BossHave3Attack()
    {
        if (currentTime > 1.5f)
        {
            isAttacking = true;
            if (countAttack == 0)
            {
                SetAnim(AnimationName[3], false);
            }
            else if (countAttack == 1)
            {
                SetAnim(AnimationName[5], false);
            }
            else
            {
                SetAnim(AnimationName[4], false);
            }
        }
        else if (currentTime < 1.5f)
        {
            isAttacking = false;
            SetAnim(AnimationName[2], true);
        }
    }

    /// <summary>
    /// Dragon pattern with a 2 second cooldown and four attacks chosen by countAttack 0 to 3. Each
    /// skill also starts the same animation on the effect skeleton.
    /// </summary>
    void BossDragon()
    {
        if (currentTime > 2f)
        {
            isAttacking = true;
            if (countAttack == 0)
            {
                SetAnim(AnimationName[3], false);
            }
            else if (countAttack == 1)
            {
                SetAnim(AnimationName[6], false);
            }
            else if (countAttack == 2)
            {
                SetAnim(AnimationName[7], false);

                // The effect skeleton is only restarted when it isn't already playing this
                // animation, so calling this every frame doesn't reset it.
                if (AnimBullet.AnimationName != AnimationName[7])
                {
                    AnimBullet.state.SetAnimation(0, AnimationName[7], false);
                }
            }
            else
            {
                // The skill4x attack is played from a raised height of -1.95. AnimationComplete
                // puts the dragon back at -2.55.
                transform.position = new Vector3(transform.position.x, -1.95f);
                SetAnim(AnimationName[8], false);
                if (AnimBullet.AnimationName != AnimationName[8])
                {
                    AnimBullet.state.SetAnimation(0, AnimationName[8], false);
                }
            }
        }
        else if (currentTime < 2f)
        {
            isAttacking = false;
            SetAnim(AnimationName[2], true);
        }
    }

    /// <summary>
    /// Like the dragon pattern but without a height change: countAttack 0 and 3 both play attack1,
    /// 1 plays skill1 and 2 plays skill3, mirrored on the effect skeleton.
    /// </summary>
    void LastBoss()
    {
        if (currentTime > 2f)
        {
            isAttacking = true;
            if (countAttack == 0)
            {
                SetAnim(AnimationName[3], false);

                if (AnimBullet.AnimationName != AnimationName[3])
                {
                    AnimBullet.state.SetAnimation(0, AnimationName[3], false);
                }
            }
            else if (countAttack == 1)
            {
                SetAnim(AnimationName[6], false);

                if (AnimBullet.AnimationName != AnimationName[6])
                {
                    AnimBullet.state.SetAnimation(0, AnimationName[6], false);
                }
            }
            else if (countAttack == 2)
            {
                SetAnim(AnimationName[7], false);
                if (AnimBullet.AnimationName != AnimationName[7])
                {
                    AnimBullet.state.SetAnimation(0, AnimationName[7], false);
                }
            }
            else
            {
                SetAnim(AnimationName[3], false);
                if (AnimBullet.AnimationName != AnimationName[3])
                {
                    AnimBullet.state.SetAnimation(0, AnimationName[3], false);
                }
            }
        }
        else if (currentTime < 2f)
        {
            isAttacking = false;
            SetAnim(AnimationName[2], true);
        }
    }

    /// <summary>
    /// Same as LastBoss, except countAttack 3 plays skill4 on both skeletons.
    /// </summary>
    void LastBossDragon()
    {
        if (currentTime > 2f)
        {
            isAttacking = true;
            if (countAttack == 0)
            {
                SetAnim(AnimationName[3], false);

                if (AnimBullet.AnimationName != AnimationName[3])
                {
                    AnimBullet.state.SetAnimation(0, AnimationName[3], false);
                }
            }
            else if (countAttack == 1)
            {
                SetAnim(AnimationName[6], false);

                if (AnimBullet.AnimationName != AnimationName[6])
                {
                    AnimBullet.state.SetAnimation(0, AnimationName[6], false);
                }
            }
            else if (countAttack == 2)
            {
                SetAnim(AnimationName[7], false);

                if (AnimBullet.AnimationName != AnimationName[7])
                {
                    AnimBullet.state.SetAnimation(0, AnimationName[7], false);
                }
            }
            else
            {
                SetAnim(AnimationName[9], false);
                if (AnimBullet.AnimationName != AnimationName[9])
                {
                    AnimBullet.state.SetAnimation(0, AnimationName[9], false);
                }
            }
        }
        else if (currentTime < 2f)
        {
            isAttacking = false;
            SetAnim(AnimationName[2], true);
        }
    }


    /// <summary>
    /// Pushes the boss toward the target with one horizontal force per attack. With no target the
    /// push goes left.
    /// </summary>
    void MoveBoss(float force)
    {
        if (!isMove)
        {
            if (_target != null && transform.position.x < _target.transform.position.x)
            {
                GetComponent<Rigidbody2D>().AddForce(Vector2.right * force);
            }
            else
            {
                GetComponent<Rigidbody2D>().AddForce(-Vector2.right * force);
            }

            isMove = true;
        }
    }

    /// <summary>
    /// Runs when any animation track completes. Finishing anything other than idle or move ends the
    /// attack: it clears the action flags, restarts the cooldown and rolls the next attack.
    /// </summary>
    void AnimationComplete(Spine.AnimationState state, int trackIndex, int count)
    {
        // Compares the state's string form with the stand and move names, so looping idle and
        // walking never reset the timer or reroll the attack.
        if (state.ToString() != AnimationName[2] && state.ToString() != AnimationName[0])
        {
            ishurt = false;
            isAttacking = false;
            isComplete = true;
            isNotSkill = false;
            // Restarting the timer here means the next attack waits the full cooldown, counted
            // from the end of this one.
            currentTime = 0f;
            isMove = false;
            // Random.Range with ints excludes the upper bound. Types below 28 get 0 or 1, types
            // 33, 37 and 38 get 0 to 3, and the rest get 0 to 2.
            if (typeOfBoss < 28)
            {
                countAttack = UnityEngine.Random.Range(0, 2);
            }
            else if (typeOfBoss == 33)
            {
                // Puts the dragon back at its ground height after skill4x raised it, and returns
                // the effect skeleton to its looping idle.
                transform.position = new Vector3(transform.position.x, -2.55f);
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
                countAttack = UnityEngine.Random.Range(0, 3);
            // Stops any sliding left over from the MoveBoss push.
            if (!isdeath)
            {
                GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            }
        }
    }

    /// <summary>
    /// Handles Spine animation events. "hit" applies basic-attack damage, "skill" applies skill
    /// damage, and "sound" fires the dragon's skill1 breath. Every branch needs a target, and most
    /// direct hits also need the target within distanceAttackNone.
    /// </summary>
    void ActiveSkill(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        // "hit" events deal damage only while the state's string form is attack1.
        if (e.ToString() == "hit" && _target != null)
        {
            if (state.ToString() == "attack1")
            {
                // Melee types take the hit straight from the player's PlayerPVP component. Type 26
                // also spawns an effect above the target, mirrored when the boss stands to its
                // right.
                if (typeOfBoss <= 28 && typeOfBoss != 26)
                {
                    if (distance < distanceAttackNone)
                    {
                        _target.GetComponent<PlayerPVP>().get_HitEnemy(damageBoss, gameObject, true);
                    }
                }
                else if (typeOfBoss == 26)
                {
                    if (distance < distanceAttackNone)
                    {
                        if (transform.position.x < _target.transform.position.x)
                        {
                            Instantiate(eff2Boss2, _target.transform.position + new Vector3(0f, 1.2f, 0f),
                                Quaternion.identity);
                        }
                        else
                        {
                            GameObject effect = Instantiate(eff2Boss2,
                                _target.transform.position + new Vector3(0f, 1.2f, 0f),
                                Quaternion.identity);
                            effect.transform.localScale = new Vector3(-1, 1, 1);
                        }

                        _target.GetComponent<PlayerPVP>().get_HitEnemy(damageBoss, gameObject, true);
                    }
                }
                else if (typeOfBoss == 29)
                {
                    if (transform.position.x < _target.transform.position.x)
                    {
                        GameObject bullet = Instantiate(bulletWitch1,
                            transform.position + new Vector3(0.5f, 1.2f, 0f), Quaternion.identity);
                        bullet.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 600f);
                        bullet.GetComponent<ProjectileController>().damage = damageBoss;
                        bullet.GetComponent<ProjectileController>().targetShoot = gameObject;
                    }
                    else
                    {
                        GameObject bullet = Instantiate(bulletWitch1,
                            transform.position + new Vector3(-0.5f, 1.2f, 0f),
                            Quaternion.identity);
                        bullet.GetComponent<Rigidbody2D>().AddForce(-Vector2.right * 600f);
                        bullet.GetComponent<ProjectileController>().damage = damageBoss;
                        bullet.GetComponent<ProjectileController>().targetShoot = gameObject;
                    }
                }
                else if (typeOfBoss == 30)
                {
                    if (transform.position.x < _target.transform.position.x)
                    {
                        GameObject bullet = Instantiate(bulletBoss7,
                            transform.position + new Vector3(3f, 0f, 0f), Quaternion.identity);
                        bullet.transform.localScale = new Vector3(-1f, 1f, 1f);
                    }
                    else
                    {
                        Instantiate(bulletBoss7, transform.position + new Vector3(-3f, 0f, 0f), Quaternion.identity);
                    }

                    // The boss7 bullet spawned above is only a visual. The damage is applied
                    // directly here, and only within reach.
                    if (distance < distanceAttackNone)
                    {
                        _target.GetComponent<PlayerPVP>().get_HitEnemy(damageBoss * 1, gameObject, true);
                    }
                }
                else if (typeOfBoss == 32 || typeOfBoss == 34 || typeOfBoss == 37 || typeOfBoss == 38
                         || typeOfBoss == 35)
                {
                    if (distance < distanceAttackNone)
                    {
                        _target.GetComponent<PlayerPVP>().get_HitEnemy(damageBoss * 2, gameObject, true);
                    }
                }
                else if (typeOfBoss == 33 && state.ToString() == "attack1")
                {
                    if (transform.position.x < _target.transform.position.x)
                    {
                        GameObject bullet = Instantiate(bulletDragon2,
                            transform.position + new Vector3(4.3f, 2f, 0f),
                            Quaternion.identity);
                        bullet.transform.localScale = new Vector3(-1f, 1f, 1f);
                    }
                    else
                    {
                        Instantiate(bulletDragon2,
                            transform.position + new Vector3(-4.3f, 2f, 0f),
                            Quaternion.identity);
                    }

                    // The dragon's breath reaches a fixed 5.2 units instead of its range value of
                    // 4.
                    if (distance < 5.2f)
                    {
                        _target.GetComponent<PlayerPVP>().get_HitEnemy(damageBoss, gameObject, true);
                    }
                }
            }
        }
        else if (e.ToString() == "skill" && _target != null)
        {
            // Skill damage multiplies damageBoss by a per-type, per-animation factor. Projectile
            // types pass the damage to the spawned ProjectileController and set targetShoot to
            // this boss, and the projectile applies it.
            if (typeOfBoss <= 28 && typeOfBoss != 26)
            {
                if (distance < distanceAttackNone)
                {
                    _target.GetComponent<PlayerPVP>().get_HitEnemy(damageBoss * 2, gameObject, true);
                }
            }
            else if (typeOfBoss == 26)
            {
                if (distance < distanceAttackNone)
                {
                    if (state.ToString() == "attack2")
                    {
                        Instantiate(effBoss2, _target.transform.position + new Vector3(0.4f, 1.5f, 0f),
                            Quaternion.identity);
                    }

                    _target.GetComponent<PlayerPVP>().get_HitEnemy(damageBoss * 3, gameObject, true);
                }
            }
            else if (typeOfBoss == 29)
            {
                if (state.ToString() == "attack2")
                {
                    if (transform.position.x < _target.transform.position.x)
                    {
                        GameObject bullet = Instantiate(skillWitch,
                            transform.position + new Vector3(0.6f, 1.2f, 0f), Quaternion.identity);
                        bullet.transform.localScale = new Vector3(-1f, 1f, 1f);
                        bullet.GetComponent<ProjectileController>().damage = damageBoss * 2;
                        bullet.GetComponent<ProjectileController>().targetShoot = gameObject;
                    }
                    else
                    {
                        GameObject bullet = Instantiate(skillWitch,
                            transform.position + new Vector3(-0.6f, 1.2f, 0f),
                            Quaternion.identity);
                        bullet.GetComponent<ProjectileController>().damage = damageBoss * 2;
                        bullet.GetComponent<ProjectileController>().targetShoot = gameObject;
                    }
                }


                else
                {
                    if (transform.position.x < _target.transform.position.x)
                    {
                        GameObject bullet = Instantiate(bulletWitch1,
                            transform.position + new Vector3(0.5f, 1.2f, 0f), Quaternion.identity);
                        bullet.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 600f);
                        bullet.GetComponent<ProjectileController>().damage = damageBoss * 2;
                        bullet.GetComponent<ProjectileController>().targetShoot = gameObject;
                    }
                    else
                    {
                        GameObject bullet = Instantiate(bulletWitch1,
                            transform.position + new Vector3(-0.5f, 1.2f, 0f),
                            Quaternion.identity);
                        bullet.GetComponent<Rigidbody2D>().AddForce(-Vector2.right * 600f);
                        bullet.GetComponent<ProjectileController>().damage = damageBoss * 2;
                        bullet.GetComponent<ProjectileController>().targetShoot = gameObject;
                    }
                }
            }
            else if (typeOfBoss == 30)
            {
                if (state.ToString() == "attack2")
                {
                    GameObject bullet = Instantiate(skillBoss7,
                        new Vector3(_target.transform.position.x, -2.05f, 0f), Quaternion.identity);
                    bullet.GetComponent<ProjectileController>().damage = damageBoss * 2;
                    bullet.GetComponent<ProjectileController>().targetShoot = gameObject;
                }
                else
                {
                    if (transform.position.x < _target.transform.position.x)
                    {
                        GameObject bullet = Instantiate(skillBoss72,
                            transform.position + new Vector3(3f, 0f, 0f),
                            Quaternion.identity);
                        bullet.transform.localScale = new Vector3(-1f, 1f, 1f);
                        bullet.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 200f);
                        bullet.GetComponent<ProjectileController>().damage = damageBoss * 2;
                        bullet.GetComponent<ProjectileController>().targetShoot = gameObject;
                    }
                    else
                    {
                        GameObject bullet = Instantiate(skillBoss72,
                            transform.position + new Vector3(-3f, 0f, 0f),
                            Quaternion.identity);
                        bullet.GetComponent<Rigidbody2D>().AddForce(-Vector2.right * 200f);
                        bullet.GetComponent<ProjectileController>().damage = damageBoss * 2;
                        bullet.GetComponent<ProjectileController>().targetShoot = gameObject;
                    }
                }
            }
            else if (typeOfBoss == 31)
            {
                if (distance < distanceAttackNone)
                {
                    if (state.ToString() == "attack2")
                    {
                        _target.GetComponent<PlayerPVP>().get_HitEnemy(damageBoss, gameObject, true);
                    }
                    else if (state.ToString() == "attack1")
                    {
                        _target.GetComponent<PlayerPVP>().get_HitEnemy(damageBoss * 2, gameObject, true);
                    }
                    else if (state.ToString() == "attack3")
                    {
                        _target.GetComponent<PlayerPVP>().get_HitEnemy(damageBoss * 3, gameObject, true);
                    }
                }
            }
            else if (typeOfBoss == 32)
            {
                if (state.ToString() == "attack2")
                {
                    if (transform.position.x < _target.transform.position.x)
                    {
                        GameObject bullet = Instantiate(bulletBoss9,
                            transform.position + new Vector3(0.6f, 1.2f, 0f),
                            Quaternion.identity);
                        bullet.transform.localScale = new Vector3(-1f, 1f, 1f);
                        bullet.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 600f);
                        bullet.GetComponent<ProjectileController>().damage = damageBoss * 4;
                        bullet.GetComponent<ProjectileController>().targetShoot = gameObject;
                    }
                    else
                    {
                        GameObject bullet = Instantiate(bulletBoss9,
                            transform.position + new Vector3(-0.6f, 1.2f, 0f),
                            Quaternion.identity);
                        bullet.GetComponent<Rigidbody2D>().AddForce(-Vector2.right * 600f);
                        bullet.GetComponent<ProjectileController>().damage = damageBoss * 4;
                        bullet.GetComponent<ProjectileController>().targetShoot = gameObject;
                    }
                }
                else
                {
                    if (distance < distanceAttackNone)
                    {
                        _target.GetComponent<PlayerPVP>().get_HitEnemy(damageBoss * 2, gameObject, true);
                    }
                }
            }
            else if (typeOfBoss == 33)
            {
                if (state.ToString() == "skill4x")
                {
                    if (distance < distanceAttackNone)
                    {
                        _target.GetComponent<PlayerPVP>().get_HitEnemy(damageBoss * 2, gameObject, true);
                    }
                }

                else if (state.ToString() == "skill3")
                {
                    if (distance < distanceAttackNone)
                    {
                        _target.GetComponent<PlayerPVP>().get_HitEnemy(damageBoss * 1, gameObject, true);
                    }
                }
            }
            else if (typeOfBoss == 34 || typeOfBoss == 35)
            {
                if (distance < distanceAttackNone)
                {
                    _target.GetComponent<PlayerPVP>().get_HitEnemy(damageBoss * 2, gameObject, true);
                }
            }
            else if (typeOfBoss == 36)
            {
                // Type 36 lunges toward the target on its skill event. MoveBoss makes sure there
                // is only one push before the animation completes.
                MoveBoss(550f);

                if (distance < distanceAttackNone)
                {
                    _target.GetComponent<PlayerPVP>().get_HitEnemy(damageBoss * 2, gameObject, true);
                }
            }
            else if (typeOfBoss == 37)
            {
                if (state.ToString() == "skill1")
                {
                    if (distance < distanceAttackNone)
                    {
                        _target.GetComponent<PlayerPVP>().get_HitEnemy(damageBoss * 2, gameObject, true);
                    }
                }

                else if (state.ToString() == "skill3")
                {
                    if (distance < distanceAttackNone)
                    {
                        _target.GetComponent<PlayerPVP>().get_HitEnemy(damageBoss * 3, gameObject, true);
                    }
                }
            }
            else if (typeOfBoss == 38)
            {
                if (state.ToString() == "skill1")
                {
                    // Skill1 reaches half a unit beyond the normal 5.5, so 6 in total.
                    if (distance < distanceAttackNone + 0.5f)
                    {
                        _target.GetComponent<PlayerPVP>().get_HitEnemy(damageBoss * 2, gameObject, true);
                    }
                }

                else if (state.ToString() == "skill3")
                {
                    // Integer division: with damageBoss at 301 this deals 150, and skill4 below
                    // deals 301 * 3 / 2 = 451.
                    if (distance < 7.5f)
                    {
                        _target.GetComponent<PlayerPVP>().get_HitEnemy(damageBoss / 2, gameObject, true);
                    }
                }
                else if (state.ToString() == "skill4")
                {
                    if (distance < 7.5f)
                    {
                        _target.GetComponent<PlayerPVP>().get_HitEnemy(damageBoss * 3 / 2, gameObject, true);
                    }
                }
            }
        }
        else if (e.ToString() == "sound" && _target != null)
        {
            // The dragon's skill1 reuses the breath projectile and the 5.2 reach, triggered by its
            // "sound" event instead of "hit".
            if (typeOfBoss == 33 && state.ToString() == "skill1")
            {
                if (transform.position.x < _target.transform.position.x)
                {
                    GameObject bullet = Instantiate(bulletDragon2,
                        transform.position + new Vector3(4.3f, 2f, 0f),
                        Quaternion.identity);
                    bullet.transform.localScale = new Vector3(-1f, 1f, 1f);
                }
                else
                {
                    Instantiate(bulletDragon2,
                        transform.position + new Vector3(-4.3f, 2f, 0f),
                        Quaternion.identity);
                }

                if (distance < 5.2f)
                {
                    _target.GetComponent<PlayerPVP>().get_HitEnemy(damageBoss * 1, gameObject, true);
                }
            }
        }
    }

    /// <summary>
    /// Only records a request. SetAnimNet starts it on every client, which also receives it through
    /// serialisation. A name that is already playing is ignored, so the looping idle and move are
    /// not restarted every frame.
    /// </summary>
    void SetAnim(String nameAnim, bool loop)
    {
        if (skeletonAnimationBoss.AnimationName != nameAnim)
        {
            _animName = nameAnim;
            _isLoop = loop;
        }
    }

    /// <summary>
    /// Runs on the master, which is the only client that changes health from hits. It then shows
    /// the blood and damage-number effects there.
    /// </summary>
    [PunRPC]
    private void HitCallMaster(int damage, int wayMove, float critPlayer)
    {
        // Crits are only rolled when wayMove is 1. The roll takes 0 to 99 and crits when it is at
        // least 100 minus the chance. A chance of 30 crits on 70 to 99, which is 30 in 100, and a
        // chance of 100 or more always crits.
        if (critPlayer > 0 && wayMove == 1)
        {
            rdCrit = UnityEngine.Random.Range(0, 100);
            if (rdCrit >= 100 - critPlayer)
            {
                currentDmg = damage * 2;
            }

            else currentDmg = damage;
        }
        else currentDmg = damage;
        // Health changes only on the master. Other clients receive the new value through
        // OnPhotonSerializeView.
        if (PhotonNetwork.isMasterClient)
        {
            HealthMaxBoss -= currentDmg;
            // The bar is shifted left by the missing fraction. At half health x is -0.5, and at
            // full health it is 0.
            healthClipBoss.ClipRect = new Rect(-1 + HealthMaxBoss / fullHealthBoss, 0f, 1f, 1f);
            CheckDealth();
        }

        if (_target != null && !isdeath)
        {
            // Hits with a non-zero wayMove play a sound and a short-lived blood effect. The damage
            // number appears for every hit while a target exists.
            if (wayMove != 0)
            {
                AudioController.Instance.SoundBlood();
                GameObject bloodEffect = Instantiate(blood, transform.position + new Vector3(0f, 1.2f, 0f),
                    blood.transform.rotation);
                Destroy(bloodEffect, 0.8f);
            }

            GameObject bloodText = Instantiate(systemBlood, transform.position + new Vector3(0f, 2.5f, 0f),
                Quaternion.identity);
            bloodText.GetComponent<TextmeshBlood>().Blood = -currentDmg;
        }

        // wayMove 4 knocks the boss back with a 0.55 second linear DOTween move. It ends 6 units
        // from the target on the boss's own side.
        if (!isdeath && wayMove == 4 && _target != null)
        {
            if (transform.position.x < _target.transform.position.x)
            {
                transform.DOMoveX(_target.transform.position.x - 6f, 0.55f).SetEase(Ease.Linear);
            }
            else
            {
                transform.DOMoveX(_target.transform.position.x + 6f, 0.55f).SetEase(Ease.Linear);
            }
        }
    }

    /// <summary>
    /// Entry point for a hit from any client. The hit is forwarded to the master, which rolls the
    /// crit and applies the damage.
    /// </summary>
    public void Hit_Player(int damage, int wayMove)
    {
        // The crit chance is the attacker's, so it is read here and not on the master client.
        if (GameManager.isCrit) increaseCrit = 100;
        else increaseCrit = 0;
        photonView.RPC("HitCallMaster", PhotonTargets.MasterClient, damage, wayMove, GameManager.CritPlayer + increaseCrit);
    }

    /// <summary>
    /// Fades the boss out by 0.05 alpha every 0.1 seconds. Each call schedules the next, so
    /// starting from full alpha it goes below zero after about 21 steps.
    /// </summary>
    void changeColor()
    {
        skeletonAnimationBoss.skeleton.a -= 0.05f;
        Invoke("changeColor", 0.1f);
        // The master destroys the networked object for everyone. Every client drops the boss from
        // its local enemy list.
        if (skeletonAnimationBoss.skeleton.a < 0)
        {
            if (PhotonNetwork.isMasterClient)
            {
                PhotonNetwork.Destroy(gameObject);
            }

            GameManager.AllEnemy.Remove(this.gameObject);
        }
    }

    /// <summary>
    /// Sets the facing from the target's side. The effect skeleton of types 33, 37 and 38 is
    /// flipped directly, since it isn't covered by SetAnimNet.
    /// </summary>
    void FlipBoss()
    {
        if (_target != null && transform.position.x < _target.transform.position.x)
        {
            isFlip = true;
            if (typeOfBoss == 33 || typeOfBoss == 37 || typeOfBoss == 38)
            {
                AnimBullet.skeleton.flipX = true;
            }
        }
        else
        {
            isFlip = false;
            if (typeOfBoss == 33 || typeOfBoss == 37 || typeOfBoss == 38)
            {
                AnimBullet.skeleton.flipX = false;
            }
        }
    }

    /// <summary>
    /// Spawns 20 coins one after another, each pushed up with some random sideways spread. The
    /// 0.005 second wait means each coin comes in a separate frame.
    /// </summary>
    IEnumerator InstanceCoinDrop()
    {
        Vector3 posInstance = transform.position + new Vector3(0f, 0.5f, 0f);
        for (int i = 0; i < 20; i++)
        {
            GameObject coinDrop = Instantiate(coin, posInstance, Quaternion.identity);
            coinDrop.GetComponent<Rigidbody2D>()
                .AddForce(new Vector2(UnityEngine.Random.Range(-0.4f, 0.4f), UnityEngine.Random.Range(1.5f, 2f)) * 380f);
            yield return new WaitForSeconds(0.005f);
        }
    }


    /// <summary>
    /// Drops two items with a random item type 0 to 4 and a wider sideways spread than the coins.
    /// </summary>
    IEnumerator InstanceItem()
    {
        for (int i = 0; i < 2; i++)
        {
            GameObject item = Instantiate(ItemDrop,
                transform.position + new Vector3(0f, 0.8f, 0f), Quaternion.identity);
            int type = UnityEngine.Random.Range(0, 5);
            item.GetComponent<ItemDropController>().typesItemDrop = type;
            item.GetComponent<Rigidbody2D>()
                .AddForce(new Vector2(UnityEngine.Random.Range(-0.7f, 0.7f), UnityEngine.Random.Range(1.5f, 2f)) *
                          450f);
            yield return new WaitForSeconds(0.005f);
        }
    }

    /// <summary>
    /// Same as InstanceItem but drops four items.
    /// </summary>
    IEnumerator InstanceItemSLL()
    {
        for (int i = 0; i < 4; i++)
        {
            GameObject item = Instantiate(ItemDrop,
                transform.position + new Vector3(0f, 0.8f, 0f), Quaternion.identity);
            int type = UnityEngine.Random.Range(0, 5);
            item.GetComponent<ItemDropController>().typesItemDrop = type;
            item.GetComponent<Rigidbody2D>()
                .AddForce(new Vector2(UnityEngine.Random.Range(-0.7f, 0.7f), UnityEngine.Random.Range(1.5f, 2f)) *
                          450f);

            yield return new WaitForSeconds(0.005f);
        }
    }

    /// <summary>
    /// Spawns one jewel with a random type 0 to 3 and the same push as a coin.
    /// </summary>
    void InstanceJewels()
    {
        GameObject jewel = Instantiate(Jewels,
            transform.position + new Vector3(0f, 0.8f, 0f), Quaternion.identity);
        jewel.GetComponent<JewelDropController>().typeOfItem = UnityEngine.Random.Range(0, 4);
        jewel.GetComponent<Rigidbody2D>()
            .AddForce(new Vector2(UnityEngine.Random.Range(-0.4f, 0.4f), UnityEngine.Random.Range(1.5f, 2f)) *
                      380f);
    }

    /// <summary>
    /// Reflected damage has a floor of 50, so a reflected 20 still deals 50.
    /// </summary>
    public void returnDamage(int currentDame)
    {
        if (currentDame < 50)
        {
            currentDame = 50;
        }

        // Sent with wayMove 0, so this hit never crits, shows no blood effect, and only shows the
        // damage number.
        Hit_Player(currentDame, 0);
    }

    #region SetNetWork

    /// <summary>
    /// The owner writes and the other clients read. The read order must match the write order
    /// exactly: animation, loop, facing, health.
    /// </summary>
    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo infor)
    {
        if (stream.isWriting)
        {
            stream.SendNext(_animName);
            stream.SendNext(_isLoop);
            stream.SendNext(isFlip);
            stream.SendNext(HealthMaxBoss);
        }
        else
        {
            // Receiving only stores the request. SetAnimNet plays it on the next Update.
            _animName = (string) stream.ReceiveNext();
            _isLoop = (bool) stream.ReceiveNext();
            isFlip = (bool) stream.ReceiveNext();
            HealthMaxBoss = (float) stream.ReceiveNext();
            // Remote clients redraw the bar and run the death check themselves, so the ragdoll,
            // fade and EnemyKilled happen on every client and not just the master.
            healthClipBoss.ClipRect = new Rect(-1 + HealthMaxBoss / fullHealthBoss, 0f, 1f, 1f);
            CheckDealth();
        }
    }

    /// <summary>
    /// Runs the death sequence once. isdeath blocks repeats from later hits or serialisation
    /// updates.
    /// </summary>
    void CheckDealth()
    {
        // Dying stops the AI from acting and hides the bar. It turns off the collider so no
        // further hits land and hands the body over to a ragdoll.
        if (HealthMaxBoss <= 0f && !isdeath)
        {
            isdeath = true;
            barHealth.SetActive(false);
            SetAnim(AnimationName[2], true);
            GetComponent<Collider2D>().enabled = false;
            // Unity's Destroy is deferred to the end of the frame, so the Rigidbody2D can still be
            // read in the ragdoll code below.
            Destroy(GetComponent<Rigidbody2D>());

            if (_target != null)
            {
                // Types 24 and 30, and types 34 and up, use the skeleton ragdoll. They are thrown
                // away from the target with a force of 10000 to 10999 times the direction. The
                // other types use the explosion ragdoll, which is told which side the target is
                // on.
                if (typeOfBoss != 24 && typeOfBoss != 30 && typeOfBoss < 34)
                {
                    if (transform.position.x < _target.transform.position.x)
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
                    if (transform.position.x < _target.transform.position.x)
                    {
                        GetComponent<SkeletonRagdoll2D>().RootRigidbody
                            .AddForce(new Vector2(-0.7f, 1.3f) * UnityEngine.Random.Range(10000, 11000));
                    }
                    else
                    {
                        GetComponent<SkeletonRagdoll2D>().RootRigidbody
                            .AddForce(new Vector2(0.7f, 1.3f) * UnityEngine.Random.Range(10000, 11000));
                    }
                }
            }

            // The fade and removal start 1.5 seconds after death, leaving time for the ragdoll to
            // play out.
            Invoke("changeColor", 1.5f);

            EnemyKilled?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Applies the requested facing and animation on every client, including the master, each
    /// frame.
    /// </summary>
    void SetAnimNet()
    {
        if (skeletonAnimationBoss != null)
        {
            // Facing is applied every frame, so any flip set directly on the skeleton elsewhere is
            // overwritten.
            skeletonAnimationBoss.skeleton.flipX = isFlip;
            if (_animName != string.Empty)
            {
                // The animation is only started when it changes, so an animation already playing
                // runs to its end and can fire its Complete event.
                if (skeletonAnimationBoss.AnimationName != _animName)
                    skeletonAnimationBoss.state.SetAnimation(0, _animName, _isLoop);
            }
        }
    }

    #endregion
}
