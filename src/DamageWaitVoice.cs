/*
 * Plays a random voice clip at random intervals while the player's HP state is Red and none of the
 * listed actions is blocking. Update runs whichever step _action holds. Setup finds the managers,
 * then a waiting step, a countdown step and a playback step hand control to one another. A failed
 * Permit check sends the countdown back to waiting.
 */
using System;
using UnityEngine;

public class DamageWaitVoice : RestrictionBase
{
    public AudioClip[] arrayAudioClip;

    public float waitTimeMin;

    public float waitTimeMax;

    float _timer;

    System.Action _action;

    SoundManager soundManager { get; set; }

    PlayerManager playerManager { get; set; }

    void Awake()
    {
        SetInhibitor<BindedAction>(obj => (obj as BindedAction).isBinded );
        SetInhibitor<SitAction>(obj => (obj as SitAction).isSitting );
        SetInhibitor<HammerAction>(obj => (obj as HammerAction).isAttacking );
        SetInhibitor<ShootAction>(obj => (obj as ShootAction).isShooting );
        SetInhibitor<DeadAction>(obj => (obj as DeadAction).isDied );
        SetInhibitor<KnockBackAction>(obj => (obj as KnockBackAction).isKnockBack );
        SetInhibitor<SinkAction>(obj => (obj as SinkAction).isSinking );
        SetInhibitor<MoveAction>(obj => (obj as MoveAction).isMoving );
        // Being airborne also blocks the voice, because this inhibitor fires when isGround is
        // false.
        SetInhibitor<GroundChecker>(obj => !(obj as GroundChecker).isGround);

        _action = _Action_Setup;
    }

    void _Action_Setup()
    {
        soundManager = Finder.GetManager<SoundManager>();
        playerManager = Finder.GetManager<PlayerManager>();

        // Setup stays in place and retries every frame until a SoundManager is found. A missing
        // PlayerManager is accepted here, but it makes Permit fail.
        if(null == soundManager) return;

        _action = _Action_Wait;
    }

    public override bool Permit()
    {
        if(!base.Permit()) { return false; }

        if(null == playerManager) { return false; }

        if(playerManager.hpState != PlayerHP_State.Red) { return false; }

        return true;
    }

    void _Action_Wait()
    {
        if(!Permit()) return;

        _action = _Action_SoundTimer;
        // The float overload of Random.Range includes both ends. For example, min 3 and max 6
        // gives a wait anywhere from 3 to 6 seconds.
        _timer = UnityEngine.Random.Range(waitTimeMin, waitTimeMax);
    }

    void _Action_SoundTimer()
    {
        if(!Permit())
        {
            _action = _Action_Wait;
            return;
        }

        _timer -= Time.deltaTime;
        if(_timer <= 0f)
        {
            // The int overload excludes its upper bound, so the picked index always lies in the
            // array. The callback passed here sets the step back to Wait, and _Action_Playing does
            // nothing until then.
            soundManager.PlaySE(SOUND_TYPE.VOICE, arrayAudioClip[UnityEngine.Random.Range(0, arrayAudioClip.Length)], () => !Permit(), 0ul, () => _action = _Action_Wait);
            _action = _Action_Playing;
        }
    }

    void _Action_Playing()
    {
        
    }

    void Update()
    {
        _action?.Invoke();
    }
}
