// Stand-in of the Unity engine: Animator, a one-layer state machine run by a controller stand-in that the host fills (UnityEngine.StandIn.AnimatorController).
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>
    /// One layer. Each frame (EngineUpdate, only while enabled and active) the time in the current state
    /// grows by deltaTime × speed; events whose normalised time is reached are sent; a one-shot state with
    /// a next state moves there at its end; then the first move whose trigger, bool and float conditions all hold is taken; then the
    /// enabled flags the controller animates are written.
    /// </summary>
    public class Animator : Behaviour
    {
        public float speed = 1;

        internal AnimatorController controller;        // a UnityEngine.Object: copies share it

        static readonly object TriggerSet = new object();
        [NonSerialized] internal readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        [NonSerialized] bool started;
        [NonSerialized] internal string state = "";
        [NonSerialized] double time;                   // seconds in the state, already scaled by speed
        [NonSerialized] int entries;                   // counts state entries: a step sees the state change under it
        [NonSerialized] Dictionary<Behaviour, bool> defaults;   // enabled flags the controller animates, as they were at the first write

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (layerIndex != 0) Debug.LogError("Invalid Layer Index '" + layerIndex + "' (the stand-in Animator has layer 0 only)");
            Begin();
            return new AnimatorStateInfo { stateName = state, normalizedTime = (float)Normalized() };
        }

        /// <summary>Always false: the stand-in's moves take no time, so the animator is never between two states.</summary>
        public bool IsInTransition(int layerIndex) { return false; }

        /// <summary>Enters the state at time 0 at once (also when it is the current state).</summary>
        public void Play(string stateName)
        {
            started = true;
            Enter(stateName);
        }

        /// <summary>Stays set until a move on it is taken.</summary>
        public void SetTrigger(string name) { parameters[name] = TriggerSet; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out var v) && (v is bool b ? b : v == TriggerSet); }
        public void SetFloat(string name, float value) { parameters[name] = value; }

        internal object GetParameter(string name)
        {
            if (!parameters.TryGetValue(name, out var v)) return null;
            return v == TriggerSet ? true : v;
        }

        internal void Begin()
        {
            if (started) return;
            started = true;
            Enter(controller != null ? controller.DefaultState : "");
        }

        internal void Restart()
        {
            started = false;
            Enter("");
        }

        void Enter(string stateName)
        {
            state = stateName ?? "";
            time = 0;
            entries++;
        }

        AnimatorController.StateDef Def { get { return controller?.Find(state) ?? AnimatorController.StateDef.None; } }

        /// <summary>Time / clip length, snapped to a whole number when within rounding error of one.</summary>
        double Normalized()
        {
            double n = time / Def.length, r = Math.Round(n);
            return Math.Abs(n - r) < 1e-6 ? r : n;
        }

        internal override void EngineUpdate()
        {
            Begin();
            var def = Def;
            int entry = entries;
            double before = Normalized();
            time += (double)Time.deltaTime * speed;
            double after = Normalized();
            if (after > before) Fire(def, before, after, entry);
            if (!IsAlive) return;
            if (entry == entries && !def.loop && def.next != null && after >= 1) Enter(def.next);
            Move();
            WriteEnabled();
        }

        /// <summary>Writes the animated enabled flags: the current state's value, or the flag's default in states that do not animate it (Unity's "write defaults").</summary>
        void WriteEnabled()
        {
            if (controller == null || controller.animated.Count == 0) return;
            var values = Def.enabled;
            foreach (var c in go.components.ToArray())
            {
                if (!(c is Behaviour b) || !controller.animated.Contains(c.GetType().Name)) continue;
                defaults = defaults ?? new Dictionary<Behaviour, bool>();
                if (!defaults.TryGetValue(b, out var d)) defaults[b] = d = b.enabled;
                b.enabled = values.TryGetValue(c.GetType().Name, out var v) ? v : d;
            }
        }

        /// <summary>Sends each event whose position (loop k + time) lies in (before, after], or at 0 when a pass starts at 0.</summary>
        void Fire(AnimatorController.StateDef def, double before, double after, int entry)
        {
            int first = def.loop ? (int)Math.Floor(before) : 0, last = def.loop ? (int)Math.Floor(after) : 0;
            for (int k = first; k <= last; k++)
                foreach (var e in def.events.ToArray())
                {
                    double p = k + e.time;
                    if (!(p > before && p <= after || p == 0 && before == 0)) continue;
                    Send(e);
                    if (entry != entries || !IsAlive) return;   // an event moved or destroyed the animator
                }
        }

        /// <summary>Calls the event's method on every enabled behaviour of this object that has it, with the argument its parameter takes.</summary>
        void Send(AnimatorController.EventDef e)
        {
            if (!go.activeInHierarchy) return;
            bool found = false;
            foreach (var c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb)) continue;
                var m = World.FindMethod(mb.GetType(), e.function);
                if (m == null) continue;
                found = true;
                if (!mb.isActiveAndEnabled || !mb.awoken) continue;
                var ps = m.GetParameters();
                World.SendMessage(mb, e.function, ps.Length == 0 ? null : e.ArgumentFor(ps[0].ParameterType));
            }
            if (!found)
                Debug.LogError("AnimationEvent '" + e.function + "' on animation '" + state + "' of '" + name + "' has no receiver! Are you missing a component?");
        }

        /// <summary>Takes the first move from the current state (or any state) whose conditions all hold; consumes its triggers.</summary>
        void Move()
        {
            if (controller == null) return;
            foreach (var m in controller.moves)
            {
                if (m.from != null && m.from != state) continue;
                bool trigger = m.conditions.Exists(c => c.mode == 't');
                if (!trigger && m.to == state || !m.conditions.TrueForAll(Holds)) continue;
                foreach (var c in m.conditions)
                    if (c.mode == 't') parameters.Remove(c.parameter);
                Enter(m.to);
                return;
            }
        }

        /// <summary>A trigger is set; a bool equals the value; a float (0 if never set) is less or greater than the threshold.</summary>
        bool Holds(AnimatorController.ConditionDef c)
        {
            parameters.TryGetValue(c.parameter, out var v);
            switch (c.mode)
            {
                case 't': return v == TriggerSet;
                case 'b': return GetBool(c.parameter) == c.value;
                default:
                    float f = v is float x ? x : 0;
                    return c.mode == '<' ? f < c.threshold : f > c.threshold;
            }
        }
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;

        /// <summary>Time in the state × speed / clip length; keeps growing past 1 (a looping state counts its loops).</summary>
        public float normalizedTime { get; internal set; }

        public bool IsName(string name)
        {
            return !string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(stateName)
                && (name == stateName || name == "Base Layer." + stateName);
        }
    }

    public sealed class AnimationEvent
    {
        public string stringParameter;
        public Object objectReferenceParameter;
    }
}

namespace UnityEngine.StandIn
{
    /// <summary>
    /// The host's stand-in for an animator controller (not Unity API): per state its clip length, loop,
    /// the state a one-shot clip moves to at its end, its events and its curves on enabled flags; the default state; moves on
    /// triggers, bools and floats (all of a move's conditions must hold). A state with no entry lasts 1 s and stays.
    /// </summary>
    public sealed class AnimatorController : Object
    {
        internal sealed class StateDef
        {
            internal static readonly StateDef None = new StateDef();
            internal float length = 1;
            internal bool loop;
            internal string next;
            internal readonly List<EventDef> events = new List<EventDef>();
            internal readonly Dictionary<string, bool> enabled = new Dictionary<string, bool>();
        }

        internal sealed class EventDef
        {
            internal float time, number;
            internal string function, text;
            internal Object obj;

            internal object ArgumentFor(Type type)
            {
                if (type == typeof(AnimationEvent)) return new AnimationEvent { stringParameter = text, objectReferenceParameter = obj };
                if (type == typeof(string)) return text;
                if (type == typeof(float)) return number;
                if (type == typeof(int)) return (int)number;
                if (type.IsInstanceOfType(obj)) return obj;
                return null;                          // a value-type parameter gets its default
            }
        }

        internal sealed class MoveDef
        {
            internal string from, to;
            internal readonly List<ConditionDef> conditions = new List<ConditionDef>();
        }

        /// <summary>mode: 't' a trigger, 'b' a bool equal to value, a less or greater sign a float against threshold.</summary>
        internal sealed class ConditionDef
        {
            internal string parameter;
            internal char mode;
            internal bool value;
            internal float threshold;
        }

        internal readonly Dictionary<string, StateDef> states = new Dictionary<string, StateDef>();
        internal readonly List<MoveDef> moves = new List<MoveDef>();
        internal readonly HashSet<string> animated = new HashSet<string>();
        string defaultState, firstState;

        /// <summary>defaultState: entered at the animator's first update; null means the first state declared.</summary>
        public AnimatorController(string defaultState = null) { this.defaultState = defaultState; }

        public string DefaultState
        {
            get { return defaultState ?? firstState ?? ""; }
            set { defaultState = value; }
        }

        internal StateDef Find(string state) { return state != null && states.TryGetValue(state, out var s) ? s : null; }

        StateDef Get(string state)
        {
            if (string.IsNullOrEmpty(state)) throw new ArgumentException("state name is empty");
            if (!states.TryGetValue(state, out var s)) states[state] = s = new StateDef();
            firstState = firstState ?? state;
            return s;
        }

        /// <summary>Declares a state: its clip length in seconds, whether it loops, and for a one-shot clip the state it moves to at its end (null: it stays).</summary>
        public AnimatorController State(string name, float length, bool loop = false, string next = null)
        {
            if (!(length > 0)) throw new ArgumentOutOfRangeException(nameof(length), "clip length must be > 0");
            var s = Get(name);
            s.length = length;
            s.loop = loop;
            s.next = next;
            return this;
        }

        /// <summary>An event at normalised time 0..1 of the state; arg is a string, a number (float/int) or an Object.</summary>
        public AnimatorController Event(string state, float time, string function, object arg = null)
        {
            switch (arg)
            {
                case null: return Add(state, time, function, null, null, 0);
                case string s: return Add(state, time, function, s, null, 0);
                case Object o: return Add(state, time, function, null, o, 0);
                case float _: case int _: case double _: return Add(state, time, function, null, null, Convert.ToSingle(arg));
                default: throw new ArgumentException("event argument must be a string, a number or a UnityEngine.Object", nameof(arg));
            }
        }

        /// <summary>An event carrying both a string and an Object (an AnimationEvent receiver reads both).</summary>
        public AnimatorController Event(string state, float time, string function, string text, Object obj)
        {
            return Add(state, time, function, text, obj, 0);
        }

        AnimatorController Add(string state, float time, string function, string text, Object obj, float number)
        {
            if (!(time >= 0 && time <= 1)) throw new ArgumentOutOfRangeException(nameof(time), "event time is normalised: 0..1");
            if (string.IsNullOrEmpty(function)) throw new ArgumentException("event function name is empty", nameof(function));
            var events = Get(state).events;
            int at = events.FindIndex(x => x.time > time);
            events.Insert(at < 0 ? events.Count : at, new EventDef { time = time, function = function, text = text, obj = obj, number = number });
            return this;
        }

        /// <summary>
        /// A clip curve on the enabled flag of the animator object's components of a type (e.g. "BoxCollider2D"), held at
        /// value through the state; in the controller's other states the flag goes back to its value before the first write.
        /// </summary>
        public AnimatorController Enabled(string state, string component, bool value = true)
        {
            Get(state).enabled[component] = value;
            animated.Add(component);
            return this;
        }

        /// <summary>When the trigger is set (in state from, or in any state if from is null): consume it and enter to (re-entering it if current).</summary>
        public AnimatorController OnTrigger(string trigger, string to, string from = null)
        {
            return Move(to, from, new ConditionDef { parameter = trigger, mode = 't' });
        }

        /// <summary>When the bool equals value (in state from, or in any state if from is null) and to is not already current: enter to.</summary>
        public AnimatorController OnBool(string parameter, bool value, string to, string from = null)
        {
            return Move(to, from, new ConditionDef { parameter = parameter, mode = 'b', value = value });
        }

        /// <summary>As OnBool, when the float is less or greater (compare is a less or greater sign) than the threshold.</summary>
        public AnimatorController OnFloat(string parameter, char compare, float threshold, string to, string from = null)
        {
            return Move(to, from, Compare(parameter, compare, threshold));
        }

        /// <summary>One more condition of the move declared last: the bool equals value.</summary>
        public AnimatorController And(string parameter, bool value)
        {
            return And(new ConditionDef { parameter = parameter, mode = 'b', value = value });
        }

        /// <summary>One more condition of the move declared last: the float is less or greater (compare) than the threshold.</summary>
        public AnimatorController And(string parameter, char compare, float threshold)
        {
            return And(Compare(parameter, compare, threshold));
        }

        AnimatorController And(ConditionDef condition)
        {
            moves[moves.Count - 1].conditions.Add(condition);
            return this;
        }

        static ConditionDef Compare(string parameter, char compare, float threshold)
        {
            if (compare != '<' && compare != '>') throw new ArgumentException("compare is '<' or '>'", nameof(compare));
            return new ConditionDef { parameter = parameter, mode = compare, threshold = threshold };
        }

        AnimatorController Move(string to, string from, ConditionDef condition)
        {
            moves.Add(new MoveDef { to = to, from = from });
            return And(condition);
        }
    }

    /// <summary>The host's calls on an Animator (not Unity API).</summary>
    public static class AnimatorHost
    {
        /// <summary>Attaches the controller; the animator starts again from its default state at its next update. Returns the animator.</summary>
        public static Animator Use(this Animator animator, AnimatorController controller)
        {
            animator.controller = controller;
            animator.Restart();
            return animator;
        }

        /// <summary>The current state's name (the default state is entered first if the animator has not started).</summary>
        public static string CurrentState(this Animator animator)
        {
            animator.Begin();
            return animator.state;
        }

        /// <summary>A parameter's value: bool or float; true for a trigger still set; null if never set (or consumed).</summary>
        public static object Parameter(this Animator animator, string name) { return animator.GetParameter(name); }
    }
}
