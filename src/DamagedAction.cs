/*
 * Tracks a timed damage state, plays a random damage voice and decides which weapons can hurt this
 * object. Damaged sets isDamaged and loads damagedTimer, and Update counts the timer down by frame
 * time unless the object is paused. Once the timer goes below zero the state ends and attackTarget
 * is cleared. IsEnabled filters hits by the invalidDamageFlag bits and refuses all weapons while a
 * BehaviourPlayer is present but disabled.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using ARPG.BehaviourTree;
	
[RequireComponent(typeof(AttackTarget))]
public class DamagedAction : MonoBehaviour, IPausable {
	public enum InvalidDamage {
		Arrow = 0,
		Sward = 1
	}
    /// <summary>
    /// Holds one display entry per InvalidDamage value, in the same order as the enum.
    /// </summary>
    public static readonly string[] s_nameArray = {
        "矢によるダメージを受けない",
        "剣によるダメージを受けない"
    };
    public bool isDamaged { get; private set; }
    public float damagedTimer { get; private set; }
    public bool pausing { get; private set; }
    public Weapon weapon { get; set; }
    public AttackTarget attackTarget { get; set; }
    public BehaviourPlayer behaviourPlayer { get; set; }
	public bool dontChangeDirectionByDamage = false;
    [HideInInspector] public float actionTime = 0f; // ダメージ時間
    /// <summary>
    /// Bit mask indexed by InvalidDamage. Bit 0 (value 1) blocks arrows, bit 1 (value 2) blocks
    /// weapons whose name starts with "hortense", and 3 blocks both.
    /// </summary>
    [HideInInspector] public int invalidDamageFlag = 0;
    public bool invalidMustDie = false;
    public AudioClip[] arrayDamageVoice;

    private SoundManager soundManager { get; set; }

    void Awake()
    {
        behaviourPlayer = GetComponent<BehaviourPlayer>();
    }

    /// <summary>
    /// Uses the inspector value actionTime as the duration; the overload below takes the duration
    /// directly.
    /// </summary>
    public void Damaged()
    {
        isDamaged = true;
        damagedTimer = actionTime;
        _DamageVoice();
    }

    public void Damaged(float time)
    {
        isDamaged = true;
        damagedTimer = time;
        _DamageVoice();
    }

    private void _DamageVoice()
    {
        // With no clips assigned, damage stays silent.
        if (arrayDamageVoice == null || arrayDamageVoice.Length <= 0)
        {
            return;
        }
        // Damage can come before this object's first Update has looked the sound manager up.
        if (soundManager == null)
        {
            soundManager = Finder.GetManager<SoundManager>();
        }
        soundManager.PlaySE(
            SOUND_TYPE.VOICE,
            arrayDamageVoice[Random.Range(0, arrayDamageVoice.Length)]
        );
    }

    /// <summary>
    /// A null weapon always counts as able to deal damage. Otherwise the checks run in order and
    /// the first one that matches returns false.
    /// </summary>
    public bool IsEnabled(Weapon inWeapon)
    {
        if (inWeapon == null)
        {
            return true;
        }

        if (behaviourPlayer != null && behaviourPlayer.enabled == false)
        {
            return false;
        }

        if ((invalidDamageFlag & (1 << (int)InvalidDamage.Arrow)) != 0 && inWeapon.GetComponent<Arrow>() != null)
        {
            return false;
        }

        // The pattern is anchored at the start, so a weapon named "hortense_01" is blocked while
        // "old_hortense" is not.
        if ((invalidDamageFlag & (1 << (int)InvalidDamage.Sward)) != 0 &&  Regex.IsMatch(inWeapon.name, "^hortense") == true)
        {
            return false;
        }

        return true;
    }

	void Update () {
        if(soundManager == null)
        {
            soundManager = Finder.GetManager<SoundManager>();
        }

        // While paused the timer is frozen, so the damage state lasts longer by the paused time.
        if (pausing) {
			return;
		}

		_ExecDamageTimer ();
	}

	void _ExecDamageTimer () {
		if (isDamaged == false) {
			return;
		}
		damagedTimer -= Time.deltaTime;
		// Example: a timer of 0.5 with 0.2 s frames goes to 0.3, then 0.1, then -0.1, so the state
		// ends on the third frame.
		if (damagedTimer < 0f) {
			damagedTimer = 0f;
			isDamaged = false;
			attackTarget = null;
		}
	}

	public void Pause () {
		pausing = true;
	}


	public void UnPause () {
		pausing = false;
	}
}
