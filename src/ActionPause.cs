/*
 * Pauses animation under this object. Pause disables every Animator that GetComponentsInChildren
 * finds, which includes this object's own, and records each one's former enabled flag. UnPause
 * puts those flags back and drops the record, so it only restores what the latest Pause saved.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ポーズ中は子の Animator を停止する
/// </summary>
public class ActionPause : MonoBehaviour, IPausable
{
    [System.Serializable]
    public class PauseAnimator
    {
        public float prevTime;
        public bool prevEnabled;
        public Animator animator;
    }

    public PauseAnimator[] pauseAnimatorArray;

    public bool callPause { get; private set; }

    void Update()
    {
    }

    public void Pause()
    {
        _Pause();
    }

    public void UnPause()
    {
        _UnPause();
    }

    void _Pause()
    {
        // ポーズ中は Animator を停止する
        var listPauseAnimator = new List<PauseAnimator>();
        foreach (Animator animator in GetComponentsInChildren(typeof(Animator)))
        {
            var pa = new PauseAnimator();
            pa.animator = animator;
            pa.prevEnabled = animator.enabled;

            animator.enabled = false;

            listPauseAnimator.Add(pa);
        }
        pauseAnimatorArray = listPauseAnimator.ToArray();
    }

    void _UnPause()
    {
        // ポーズ解除時に Animatorの起動
        _UnPauseAnimatorArray();
    }

    void _UnPauseAnimatorArray()
    {
        // An UnPause with no earlier Pause, or a second UnPause in a row, finds null here and does
        // nothing.
        if(pauseAnimatorArray == null) return;

        foreach(var pauseAnimator in pauseAnimatorArray)
        {
            // The saved flag is restored rather than true, so an Animator that was already
            // disabled before the pause stays off.
            pauseAnimator.animator.enabled = pauseAnimator.prevEnabled;
        }

        pauseAnimatorArray = null;
    }
}
