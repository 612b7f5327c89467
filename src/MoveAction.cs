/*
 * Holds a horizontal speed that MoveRestriction gates, plus a product of speed multipliers that
 * other components supply. Move stores the requested speed only if the restriction permits it and
 * no probe reports a body ahead. Update repeats that check every frame with the stored speed, so a
 * block resets the speed to zero until Move is called again. The multiplier product also sets the
 * Animator speed while the object moves on a foothold.
 */
using System.Linq;
using UnityEngine;
using ARPG_Extension;

[RequireComponent(typeof(GroundChecker))]
[RequireComponent(typeof(MoveRestriction))]
public class MoveAction : MonoBehaviour, IPausable
{
    public Animator animator { get; private set; }

    public float speed { get; private set; }

    /// <summary>
    /// Gliding counts as not moving, even when the speed is non-zero.
    /// </summary>
    public bool isMoving { get { return speed != 0 && !_groundChecker.isGlide; } }

    public MoveRestriction moveRestriction { get; private set; }

    [Tooltip("空中で移動処理を読んだ時の速度変化量です")]
    public float skyRate;

    private AdditiveRate [] _arrayAdditiveRate;

    public bool pausing { get; private set; }

    public float currentAdditiveRate { get; private set; }

    GroundChecker _groundChecker = null;

    public bool noResetDamageSpeed = false;

    public MoveInpassible [] arrayMoveInpassible;

    public float minSize = 0.1f;

    public bool Move(float inSpeed)
    {
        //貫通条件に引っかかっていたらいじらない
        if(!moveRestriction.Permit() || !moveRestriction.InpasiblePermit(inSpeed))
        {
            speed = 0;
            return false;
        }

        speed = inSpeed;
        return true;
    }

    void Awake()
    {
        this.SetRigidbody2D_Controler();
        _groundChecker = GetComponent<GroundChecker>();
        moveRestriction = GetComponent<MoveRestriction>();
        // There are five slots. TrySetRate fills the first empty slot and returns -1 once all five
        // are taken.
        _arrayAdditiveRate = new AdditiveRate [5];

        arrayMoveInpassible = GetComponentsInChildren<MoveInpassible>().ToArray();

        animator = GetComponent<Animator>();
    }

    public void UnsetRate(string from)
    {
        for(int i = 0; i < _arrayAdditiveRate.Length; i++)
        {
            if(_arrayAdditiveRate[i].from == from)
            {
                // Every slot registered under that key is cleared, not only the first one.
                _arrayAdditiveRate[i] = default(AdditiveRate);
            }
        }
    }

    public struct AdditiveRate
    {
        public string from;
        public System.Func<float> rateFunc;
    }

    public int TrySetRate(string from, System.Func<float> rateFunc)
    {
        var ar = new AdditiveRate();
        ar.from = from;
        ar.rateFunc = rateFunc;

        for(int i = 0; i < _arrayAdditiveRate.Length; i++)
        {
            if(_arrayAdditiveRate[i].rateFunc == null)
            {
                _arrayAdditiveRate[i] = ar;
                return i; // 成功
            }
        }

        return -1;
    }

    float _CalcNowRate()
    {
        float rate = 1f;
        for(int i = 0; i < _arrayAdditiveRate.Length; i++)
        {
            if(_arrayAdditiveRate[i].rateFunc != null)
                rate *= _arrayAdditiveRate[i].rateFunc();
        }

        return rate;
    }

    void Update()
    {
        Move(speed);
        currentAdditiveRate = _CalcNowRate();

        if(isMoving && _groundChecker.state == GroundChecker.State.Foothold && animator != null)
        {
            animator.speed = currentAdditiveRate;
        }
        else if(animator != null)
        {
            // Anywhere other than moving on a foothold, the Animator plays at normal speed, so the
            // multipliers do not affect those animations.
            animator.speed = 1f;
        }
    }

    public void Pause()
    {
        pausing = true;
    }

    public void UnPause()
    {
        pausing = false;
    }
}
