/*
 * Pushes the object along a scaled knock-back vector and tracks when the knock-back ends.
 * ExecKnockBack puts the ground checker into its sky and knock-back states and stores the vector.
 * Update then counts down the rise time and calls OffSky when it runs out. It clears the
 * knock-back once a foothold is reported.
 */
using UnityEngine;

/// <summary>
/// ノックバック
/// </summary>
[RequireComponent(typeof(GroundChecker))]
[RequireComponent(typeof(DamagedAction))]
public class KnockBackAction : MonoBehaviour
{
    public DamagedAction damagedAction { get; private set; }

    public DirectionHandler directionHandler { get; private set; }

    public GroundChecker groundChecker { get; private set; }

    public bool isKnockBack { get; private set; }

    public Vector2 knockBackVector { get; private set; }

    private float sustainTimer { get; set; }

    void Awake()
    {
        damagedAction = GetComponent<DamagedAction>();
        groundChecker = GetComponent<GroundChecker>();
        directionHandler = GetComponent<DirectionHandler>();
    }

    public void ExecKnockBack(AttackParameter attackParameter, Weapon weapon = null)
    {
        // Front leaves isRight false, so its x is always flipped to negative. TargetDirection uses
        // the weapon owner's facing when that owner and its DirectionHandler are present.
        var isRight = false;
        switch(attackParameter.knockBackType)
        {
            case AttackParameter.KnockBackType.Front:
            break;

            case AttackParameter.KnockBackType.TargetDirection:
                if(weapon != null && weapon.owner != null)
                {
                    var ownerDirectionHandler = weapon.owner.GetComponent<DirectionHandler>();
                    if(ownerDirectionHandler != null)
                        isRight = ownerDirectionHandler.isRight;
                }
            break;
        }

        var knockBackVector = attackParameter.knockBackVector;
        if(!isRight)
        {
            knockBackVector.x *= -1f;
        }
        knockBackVector *= attackParameter.knockBackPower;

        // This is the time the upward speed takes to reach zero under gravity. For example, vector
        // (1, 2) with power 3 becomes (-3, 6) or (3, 6), and with gravity -9.81 that takes about
        // 0.61 seconds. A zero or downward y makes the timer zero or less, so Update skips OffSky
        // and waits for a foothold at once.
        sustainTimer = -1f * knockBackVector.y / Physics2D.gravity.y;

        groundChecker.CallSky();
        groundChecker.knockBackState = true;
        isKnockBack = true;
        this.knockBackVector = knockBackVector;
    }

    void Update()
    {
        if(isKnockBack)
        {
            if(sustainTimer > 0f)
            {
                sustainTimer -= Time.deltaTime;
                if(sustainTimer <= 0f)
                {
                    groundChecker.OffSky();
                }
            }
            else
            {
                if(groundChecker.isFoothold)
                {
                    groundChecker.knockBackState = false;
                    isKnockBack = false;
                }
            }
        }
    }
}
