/*
 * Decides whether MoveAction may move. In Awake it registers blocking conditions for other action
 * components, and it checks the body probes in its children separately. Hammer and shoot actions
 * block movement only while the object stands on a foothold, so attacking in the air keeps
 * horizontal control.
 */
using System.Linq;
using UnityEngine;

[RequireComponent(typeof(MoveAction))]
public class MoveRestriction : RestrictionBase
{
    public GroundChecker groundChecker { get; private set; }

    public KnockBackAction knockBackAction { get; private set; }

    public MoveAction moveAction { get; private set; }

    public DirectionHandler directionHandler { private get; set; }

    public MoveInpassible [] arrayMoveInpasible;

    void Awake()
    {
        groundChecker = GetComponent<GroundChecker>();
        moveAction = GetComponent<MoveAction>();

        SetInhibitor<BindedAction>(obj => (obj as BindedAction).isBinded);
        SetInhibitor<SitAction>(obj => (obj as SitAction).isSitting);
        SetInhibitor<HammerAction>(obj => {
            var action = obj as HammerAction;

            if(groundChecker == null) { return false; }
            if(action.isAttacking && groundChecker.isFoothold)
            {
                return true;
            }

            return false;
        });

        SetInhibitor<ShootAction>(obj => {
            var action = obj as ShootAction;

            if(groundChecker == null) { return false; }
            if(action.isShooting && groundChecker.isFoothold)
            {
                return true;
            }

            return false;
        });

        // Damage stops movement unless MoveAction.noResetDamageSpeed is set.
        SetInhibitor<DamagedAction>(obj => (obj as DamagedAction).isDamaged && moveAction.noResetDamageSpeed == false);
        SetInhibitor<DeadAction>(obj => (obj as DeadAction).isDied);

        knockBackAction = GetComponent<KnockBackAction>();
        directionHandler = GetComponent<DirectionHandler>();

        arrayMoveInpasible = GetComponentsInChildren<MoveInpassible>().ToArray();
    }

    public bool InpasiblePermit(float speed)
    {
        // With no probes the check passes. Disabled probes are ignored, and any enabled probe that
        // reports a body ahead fails the check.
        if(arrayMoveInpasible != null)
        foreach(var moveInpassible in arrayMoveInpasible)
        {
            if(!moveInpassible.enabled) continue;

            if(moveInpassible.Inpassible(speed)) { return false; }
        }
        
        return true;
    }

    public bool IsNoAction()
    {
        // Only an active knock-back counts as no action. A missing KnockBackAction gives false.
        if(knockBackAction != null && knockBackAction.isKnockBack) { return true; }

        return false;
    }
}
