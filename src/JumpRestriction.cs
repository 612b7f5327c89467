/*
 * Permission check for JumpAction that adds a sticky refusal on top of the base class's
 * inhibitors, which Awake registers for bound, sitting, attacking, dead, knocked-back and sinking
 * actions.
 */
using UnityEngine;

[RequireComponent(typeof(JumpAction))]
public class JumpRestriction : RestrictionBase
{
    public HammerAction hammerAction { get; private set; }

    public bool _restrict = false;
    public bool _called = false;

    void Awake()
    {
        SetInhibitor<BindedAction>(obj => (obj as BindedAction).isBinded);
        SetInhibitor<SitAction>(obj => (obj as SitAction).isSitting);
        SetInhibitor<HammerAction>(obj => (obj as HammerAction).isAttacking);
        SetInhibitor<DeadAction>(obj => (obj as DeadAction).isDied);
        SetInhibitor<KnockBackAction>(obj => (obj as KnockBackAction).isKnockBack);
        SetInhibitor<SinkAction>(obj => (obj as SinkAction).isSinking);
    }

    /// <summary>
    /// The refusal latch clears only on a frame in which Permit was not called, so a held jump that
    /// was refused stays refused until Jump stops being called for a frame.
    /// </summary>
    void LateUpdate()
    {
        if (_restrict && !_called)
            _restrict = false;

        _called = false;
    }

    public override bool Permit()
    {
        bool permit = true;

        if (base.Permit() == false)
            permit = false;
        if (_restrict)
            permit = false;

        if (!permit)
            _restrict = true;

        _called = true;

        return permit;
    }

    #region private
    bool _CheckHammer()
    {
        if (hammerAction == null)
            return true;

        if (hammerAction.isAttacking == true)
            return false;
        else
            return true;
    }
    #endregion
}
