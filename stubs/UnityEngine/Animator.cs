// Stand-in of the Unity engine: Animator (declarations; the state machine is written in the issue "Engine stand-in").
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed = 1;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
        public void Play(string stateName) { }
        public void SetTrigger(string name) { }
        public void SetBool(string name, bool value) { }
        public bool GetBool(string name) { return false; }
        public void SetFloat(string name, float value) { }
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime { get; internal set; }
        public bool IsName(string name) { return false; }
    }

    public sealed class AnimationEvent
    {
        public string stringParameter;
        public Object objectReferenceParameter;
    }
}
