/*
 * A small state machine that runs one delegate on each Update call. SetActionCurrent only queues
 * the next state. The switch happens at the start of the next Update, which saves the old state,
 * resets both timers and the phase, and sets isFirst. isFirst is true only during a state's first
 * call, timer counts the time since the state began, and timerPhase counts the time since the last
 * phase assignment.
 */
using UnityEngine;

public class HandlerStateFunc
{
    private System.Action _actionCurrent;
    private System.Action _actionNext;

    #region Public Variables

    public float timer { get; private set; }
    public bool isFirst { get; private set; }
    public System.Action actionOld { get; private set; }

    public int phase
    {
        get { return _phase; }
        set
        {
            // Any assignment restarts timerPhase, even one that keeps the same phase.
            _phase = value;
            timerPhase = 0.0f;
        }
    }

    public float timerPhase { get; private set; }

    #endregion Public Variables

    #region Public Functions

    public HandlerStateFunc()
    {
        isFirst = true;
    }

    public void SetActionCurrent(System.Action inAction)
    {
        _actionNext = inAction;
    }

    private int _phase;

    public void Update()
    {
        if (_actionNext != null)
        {
            actionOld = _actionCurrent;
            _actionCurrent = _actionNext;
            _actionNext = null;

            // Reset before the new state runs, so on its first call the state sees isFirst true
            // and timer at 0.
            isFirst = true;
            timer = 0.0f;
            phase = 0;
        }

        if (_actionCurrent != null)
        {
            _actionCurrent();
            // The timers advance after the call, so on the second call timer equals one frame's
            // deltaTime.
            timer += Time.deltaTime;
            timerPhase += Time.deltaTime;
            isFirst = false;
        }
    }

    public bool IsActionCurrent(System.Action inAction)
    {
        if (_actionCurrent == null)
        {
            return false;
        }

        return inAction == _actionCurrent;
    }

    #endregion Public Functions
}
