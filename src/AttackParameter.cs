/*
 * Serializable settings carried by one hit: damage power, an invincibility-time override,
 * knockback type and angle, friend-or-foe targeting, forced outcomes and hit sounds.
 */
using UnityEngine;

// debug 用
using ARPG;

[System.Serializable]
public class AttackParameter
{
    public enum KnockBackType {
        SameDirection,
        Front,
        TargetDirection,
    }
    // 敵味方不分別に攻撃があたる
    public enum AttackType {
        Opposite,
        All
    }
    public int power;
    public bool useOverwirteInvincible;
    public float overwirteInvincibleTime;
    public bool isOwnerTargetOnAttack;
    public bool useKnockBack;
    public KnockBackType knockBackType;
    public AttackType attackType;
    public float knockBackPower;
    public float knockBackDirection;
    public bool mustDie;
    public bool forceDamage;
    public AudioClip hitAudioClip;
    public AudioClip finishAudioClip;

    /// <summary>
    /// Turns knockBackDirection from degrees into a unit vector measured counterclockwise from +x;
    /// 90 gives (0, 1) and 45 gives about (0.707, 0.707).
    /// </summary>
    public Vector2 knockBackVector {
        get {
            return new Vector2(
                Mathf.Cos(knockBackDirection * Mathf.PI / 180 ),
                Mathf.Sin(knockBackDirection * Mathf.PI / 180 )
            );
        }
    }
    /// <summary>
    /// An auto-property, so Unity's serializer skips it and it only holds a runtime value.
    /// </summary>
    public GameObject targetObject {get; set;}
}
