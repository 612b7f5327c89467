/*
 * Resolves hits between weapons and attack targets and applies their results. Hits arrive through
 * ApplyDamage (a collider carrying a Weapon), MustDie or direct CalcDamage calls; CalcDamage drops
 * hits on player death, a disabled weapon, a dead target, the wrong side or a self-hit, then
 * lowers HP, attaches status effects, plays sounds, and runs either death handling or the hit
 * reaction in _DamageAction. Per-scene setup is a state function that Update runs each frame:
 * OnNewSceneStart installs _ExecState_Setup, which retries until the player manager, main camera
 * and its ShakeCamera are found, then switches to an empty idle state.
 */
using ARPG.Param;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ダメージ計算
/// </summary>
public class DamageManager : ManagerBase
{
    /// <summary>
    /// Set at the end of every CalcDamage call that gets past the early returns, even when no HP
    /// changed, and cleared again in LateUpdate.
    /// </summary>
    public bool hasDamageUpdate { get; private set; } = false;
    public ShakeCamera shakeCamera { get; private set; } = null;
    public PlayerManager playerManger { get; private set; }

    public SoundManager soundManager { get; private set; }

    /// <summary>
    /// Current per-frame state run by Update; it stays null until the first in-game scene start.
    /// </summary>
    System.Action _action = null;


    private bool endNewSceneSetup
    { get; set; }

    public override bool GetEndNewSceneSetup()
    {
        return this.endNewSceneSetup;
    }

    public void Reset()
    {
    }

    /// <summary>
    /// Scenes that are not in-game finish setup at once and leave _action as it was.
    /// </summary>
    protected override void OnNewSceneStart()
    {
        if (!this.sceneBehaviour.inGame) {
            this.endNewSceneSetup = true;
            return;
        }
        this._action = this._ExecState_Setup;
        this.endNewSceneSetup = false;
    }



    /// <summary>
    /// Every early return leaves _action pointing here, so Update retries on the next frame. Setup
    /// completes only once PlayerManager, a "MainCamera"-tagged object and its ShakeCamera all
    /// exist; soundManager is fetched but not required for completion.
    /// </summary>
    void _ExecState_Setup()
    {
        this.playerManger = Finder.GetManager<PlayerManager>();
        this.soundManager = Finder.GetManager<SoundManager>();
        if (playerManger == null)
        {
            return;
        }
        GameObject cam = GameObject.FindWithTag("MainCamera");
        if (cam == null)
        {
            return;
        }
        this.shakeCamera = cam.GetComponent<ShakeCamera>();
        if (this.shakeCamera == null)
        {
            return;
        }

        this.endNewSceneSetup = true;
        this._action = this._ExecState_Idle;
    }

    void _ExecState_Idle()
    {
    }

    /// <summary>
    /// ダメージ計算チェックを強制的に実行し、ダメージを受ける
    /// </summary>
    public Weapon MustDie()
    {
        // Builds a throwaway weapon on a new GameObject with mustDie set, which CalcDamage turns
        // into HP 0 unless the target has invalidMustDie. It gets its own WeaponOwner because
        // _IsSameCharacter drops any weapon without an owner.
        var attackTarget = GameObject.FindGameObjectWithTag("Player").GetComponent<AttackTarget>();
        var attackParameter = new AttackParameter();
        attackParameter.mustDie = true;

        var newObj = new GameObject("Must Die weapon");
        var newWeapon = newObj.AddComponent<Weapon>();
        var owner = newObj.AddComponent<WeaponOwner>();
        newWeapon.SetOwner(owner);
        newWeapon.attackParameter = attackParameter;

        // CalcDamage runs one frame later through the coroutine, so the caller receives the weapon
        // and can change it before the hit is resolved.
        this.StartCoroutine(this._ExecCoroutine_MustDie(attackTarget, newWeapon));

        return newWeapon;
    }

    IEnumerator _ExecCoroutine_MustDie(AttackTarget attackTarget, Weapon weapon)
    {
        yield return null;
        this.CalcDamage(attackTarget, weapon);
    }

    void Update()
    {
        if (this._action != null)
        {
            this._action();
        }
    }

    /// <summary>
    /// ダメージ計算の実行
    /// </summary>
    public void ApplyDamage(WeaponTarget weaponTarget, Collider2D inCollider)
    {
        // Colliders without a Weapon component are ignored; the hit target is the AttackTarget
        // that owns weaponTarget.
        var weapon = inCollider.GetComponent<Weapon>();
        if (weapon != null)
        {
            this._ProcessWeapon(weapon, weaponTarget);
        }
    }

    void _ProcessWeapon(Weapon weapon, WeaponTarget weaponTarget)
    {
        //　自分自身への攻撃判定
        var attackTarget = weaponTarget.owner;

        this.CalcDamage(attackTarget, weapon);
    }

    /// <summary>
    /// Checks run in order and any failure drops the hit; once the player is dead, no target takes
    /// damage. It reads playerManger, so _ExecState_Setup must have found the PlayerManager first.
    /// </summary>
    public void CalcDamage(AttackTarget attackTarget, Weapon weapon)
    {
        if (this.playerManger.isDied)
        {
            return ;
        }
        if (weapon.disable)
        {
            return;
        }
        if (attackTarget.isDied)
        {
            return ;
        }

        var attackParameter = weapon.attackParameter;
        var damagedAction = attackTarget.damagedAction;
        var deadAction = attackTarget.deadAction;
        var hpStatus = attackTarget.hpStatus;

        switch (attackParameter.attackType)
        {
            // Opposite lets player weapons hit only non-player targets and all other weapons hit
            // only the player; an owner-less weapon goes on to the owner check below, which drops it.
            case AttackParameter.AttackType.Opposite: 
                if (weapon.owner != null && weapon.owner.gameObject.Equals(this.playerManger.playerControler.gameObject))
                {
                    if (attackTarget.isPlayer)
                    {
                        return;
                    }
                }
                else
                {
                    if (!attackTarget.isPlayer)
                    {
                        return;
                    }
                }
                break;

            // All, and any other type, skip side filtering; only the self-hit check below applies.
            case AttackParameter.AttackType.All:
                break;

            default: break;
        }

        if (this._IsSameCharacter(attackParameter, attackTarget, weapon))
        {
            return;
        }



        // HP changes only for targets with both DamagedAction and HP_Status. A target with
        // DamagedAction but no HP_Status just plays the hit reaction. A target still flagged
        // isDamaged takes nothing unless the attack sets forceDamage.
        if (damagedAction != null)
        {
            if (!damagedAction.isDamaged || attackParameter.forceDamage)
            {
                if (hpStatus != null)
                {
                    if (damagedAction.IsEnabled(weapon))
                    {
                        // With invalidMustDie on the target, a mustDie attack falls back to the
                        // normal power subtraction.
                        if (attackParameter.mustDie && !damagedAction.invalidMustDie)
                        {
                            hpStatus.hp = 0;
                        }
                        else
                        {
                            // Clamped at zero, e.g. hp 5 and power 8 give Max(0, -3) = 0.
                            hpStatus.hp = Mathf.Max(0, hpStatus.hp - attackParameter.power);
                        }
                        // Status effects attach after the HP change, so lethal hits add them too.
                        this._SetAdditiveStatus(attackTarget, weapon);
                        // A lethal hit plays finishAudioClip when set; otherwise hitAudioClip
                        // plays if set, including on lethal hits without a finish clip.
                        if (hpStatus.hp <= 0 && attackParameter.finishAudioClip != null)
                        {
                            this.soundManager.PlaySE(SOUND_TYPE.SE, attackParameter.finishAudioClip);
                        }
                        else if(attackParameter.hitAudioClip != null)
                        {
                            this.soundManager.PlaySE(SOUND_TYPE.SE, attackParameter.hitAudioClip);
                        }

                        // 破壊
                        if (hpStatus.hp <= 0)
                        {
                            // 死亡
                            if (deadAction != null)
                            {
                                deadAction.Dead();
                            }
                            // Lethal hits skip _DamageAction, so there is no knockback, turning or
                            // hit effect. A dead player fades the BGM out (argument 2f) and starts
                            // the weapon's deadProcess when it has one.
                            if (attackTarget.isPlayer)
                            {
                                soundManager.FadeOutBGM(2f);
                                if (weapon.deadProcess != null)
                                {
                                    weapon.deadProcess.StartProcess(weapon);
                                }
                            }
                            else
                            {
                                // Non-player deaths shake the camera only for positive power, so a
                                // power-0 mustDie kill does not shake.
                                if (this.shakeCamera != null && attackParameter.power > 0)
                                {
                                    this.shakeCamera.CallShake(ShakeCamera.TypeShake.NORMAL, new ShakeCameraParam());
                                }

                            }
                        }
                        else
                        {
                            // ダメージモーション
                            this._DamageAction(attackTarget, damagedAction, attackParameter, weapon);
                        }
                    }
                }
                else
                {
                    // ダメージモーション
                    this._DamageAction(attackTarget, damagedAction, attackParameter, weapon);
                }
            }
        }

        // Also reached when isDamaged or IsEnabled filtered the hit, so the flag marks an
        // attempted hit and not necessarily an HP change.
        this.hasDamageUpdate = true;
    }

    /// <summary>
    /// Plays the non-lethal hit reaction on the target: Damaged with its invincibility, turning,
    /// camera shake, knockback and a hit effect.
    /// </summary>
    void _DamageAction(AttackTarget attackTarget, DamagedAction damagedAction, AttackParameter attackParameter, Weapon weapon)
    {
        damagedAction.attackTarget = attackTarget;
        // useOverwirteInvincible passes overwirteInvincibleTime to Damaged; otherwise the
        // parameterless overload is used.
        if (attackParameter.useOverwirteInvincible)
        {
            damagedAction.Damaged(attackParameter.overwirteInvincibleTime);
        }
        else
        {
            damagedAction.Damaged();
        }
        if (!damagedAction.dontChangeDirectionByDamage)
        {
            // 向きを変える
            DirectionHandler dirHandler = damagedAction.GetComponent<DirectionHandler>();
            // Compares x positions: a target at 3 and a weapon at 5 give -2, so isLeft stays true
            // and Right() is called. A target at 5 and a weapon at 3, or equal x, call Left().
            bool isLeft = true;
            if (dirHandler != null)
            {
                if ((dirHandler.transform.position.x - weapon.transform.position.x) >= 0)
                {
                    isLeft = false;
                }

                if (isLeft)
                {
                    dirHandler.Right();
                }
                else
                {
                    dirHandler.Left();
                }
            }
        }
        damagedAction.weapon = weapon;
        if (this.shakeCamera != null && attackParameter.power > 0)
        {
            this.shakeCamera.CallShake(ShakeCamera.TypeShake.NORMAL, new ShakeCameraParam());
        }

        // Knockback needs both the attack flag and a KnockBackAction on the target; if either is
        // missing, it is skipped.
        if (attackParameter.useKnockBack)
        {
            var knock = damagedAction.GetComponent<KnockBackAction>();
            if (knock != null)
            {
                knock.ExecKnockBack(attackParameter, weapon);
            }
        }

        // ダメージエフェクト
        if (weapon.weponEffectPosition != null)
        {
            // The effect prefab is cloned, given a WeaponEffect and parented under the target so
            // it moves with it. It is then placed at the weapon's effect point in world space;
            // setting the position after parenting keeps it at that world point.
            var newEffect = GameObject.Instantiate(weapon.weponEffectPosition.effect).gameObject.AddComponent<WeaponEffect>();
            newEffect.transform.parent = damagedAction.transform;
            newEffect.transform.position = weapon.weponEffectPosition.transform.position;
        }
    }

    /// <summary>
    /// 付与状態異常設定
    /// </summary>
    /// <param name="attackTarget"></param>
    /// <param name="weapon"></param>
    void _SetAdditiveStatus(AttackTarget attackTarget, Weapon weapon)
    {
        // A null or empty array attaches nothing.
        if (weapon.additiveStatusArray != null && weapon.additiveStatusArray.Length > 0)
        {
            foreach (var addStatus in weapon.additiveStatusArray)
            {
                // Each status prefab decides through EnableAttach whether it can go on this
                // target. Accepted ones are cloned and only the clone is set up on the target.
                var ok = addStatus.EnableAttach(attackTarget);
                if (ok)
                {
                    var newAdditive = GameObject.Instantiate(addStatus);
                    newAdditive.Setup(attackTarget);
                }
            }
        }
    }

    /// <summary>
    /// Returns true to drop the hit: always for owner-less weapons, and for a hit on the owner's
    /// own object unless isOwnerTargetOnAttack allows it.
    /// </summary>
    bool _IsSameCharacter(AttackParameter attackParameter, AttackTarget attackTarget, Weapon weapon)
    {
        if (weapon.owner == null)
        {
            return true;
        }
        return !attackParameter.isOwnerTargetOnAttack && attackTarget.gameObject.Equals(weapon.owner.gameObject);
    }
    /// <summary>
    /// A hit's flag therefore lasts only until this component's LateUpdate in that frame.
    /// </summary>
    void LateUpdate()
    {
        this.hasDamageUpdate = false;
    }
}
