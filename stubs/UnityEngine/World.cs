// Stand-in of the Unity engine: the world the engine keeps (objects, scenes, messages, coroutines) and its frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>A loaded scene: its name and the builder that made it.</summary>
    internal sealed class SceneData
    {
        internal string name;
        internal bool loaded = true;
    }

    internal static class World
    {
        /// <summary>
        /// Each Step adds exactly this to time, so 50 steps make one second; Unity's frame time
        /// varies from frame to frame.
        /// </summary>
        internal const float DeltaTime = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<SceneData> scenes = new List<SceneData>();
        internal static readonly Dictionary<string, System.Action> builders = new Dictionary<string, System.Action>();
        internal static readonly List<string> guiText = new List<string>();
        internal static event Action<string, bool> SceneChanged;

        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<System.Action> sceneOps = new List<System.Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        static int deferDepth;
        static SceneData building;
        internal static int frame;
        internal static double time;

        internal static IEnumerable<GameObject> LiveObjects()
        {
            return objects.Where(go => !go.destroyed).ToArray();
        }

        internal static SceneData ActiveScene { get { return building ?? scenes.FirstOrDefault(); } }

        internal static void Register(GameObject go)
        {
            go.scene = ActiveScene;
            objects.Add(go);
        }

        internal static void MoveToScene(GameObject go, SceneData scene, bool isAsset)
        {
            foreach (var t in go.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.scene = scene;
                if (isAsset && !t.gameObject.isAsset) MakeAsset(t.gameObject);
            }
        }

        internal static void MakeAsset(GameObject go)
        {
            foreach (var t in go.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.isAsset = true;
                objects.Remove(t.gameObject);
                foreach (var c in t.gameObject.components)
                    if (c is MonoBehaviour mb) { behaviours.Remove(mb); pendingAwake.Remove(mb); }
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (!(c is MonoBehaviour mb) || c.go.isAsset) return;
            behaviours.Add(mb);
            if (deferDepth > 0) pendingAwake.Add(mb);
            else if (c.go.activeInHierarchy) Awake(mb);
        }

        /// <summary>Adds a copied hierarchy to the world; Awake waits until the outermost deferral ends.</summary>
        internal static void AddCopied(IEnumerable<GameObject> copies)
        {
            deferDepth++;
            foreach (var go in copies)
            {
                Register(go);
                foreach (var c in go.components) ComponentAdded(c);
            }
            EndDefer();
        }

        static void EndDefer()
        {
            if (--deferDepth > 0) return;
            var list = pendingAwake.ToArray();
            pendingAwake.Clear();
            foreach (var mb in list)
                if (mb.IsAlive && mb.go.activeInHierarchy && !mb.awoken) Awake(mb);
        }

        static void Awake(MonoBehaviour mb)
        {
            mb.awoken = true;
            SendMessage(mb, "Awake");
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (wasActive == now || go.isAsset) return;
            // Only Awake and coroutine stops happen here; this method sends no OnEnable or
            // OnDisable, which Unity sends as an object turns active or inactive.
            foreach (var mb in go.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (now && !mb.awoken && mb.go.activeInHierarchy)
                {
                    if (deferDepth > 0) pendingAwake.Add(mb);
                    else Awake(mb);
                }
                if (!now) StopAll(mb);
            }
        }

        // ---- messages ----

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            MethodInfo m = null;
            for (var t = type; t != null && m == null && t != typeof(Object); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition);
            methods[(type, name)] = m;
            return m;
        }

        /// <summary>Calls the named message on the object, private ones too; an exception is logged as the engine does.</summary>
        internal static object SendMessage(Object target, string name, object arg = null)
        {
            var m = FindMethod(target.GetType(), name);
            if (m == null) return null;
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        /// <summary>Sends a message to the enabled behaviours of an active object.</summary>
        internal static void SendToObject(GameObject go, string name, object arg = null)
        {
            if (go == null || !go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.isActiveAndEnabled && mb.awoken) SendMessage(mb, name, arg);
        }

        static void Broadcast(string name, bool needsStart = true)
        {
            foreach (var mb in behaviours.ToArray())
                if (mb.isActiveAndEnabled && mb.awoken && (mb.started || !needsStart) && !mb.go.isAsset)
                    SendMessage(mb, name);
        }

        static void RunStarts()
        {
            foreach (var mb in behaviours.ToArray())
            {
                if (mb.started || !mb.awoken || !mb.isActiveAndEnabled) continue;
                mb.started = true;
                if (SendMessage(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine);
            }
        }

        // ---- coroutines ----

        sealed class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator root;
            internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            internal readonly Coroutine handle = new Coroutine();
            internal object wait;
            internal int yieldFrame;
            internal double resumeAt;
            internal bool finished;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var r = new Routine { owner = owner, root = routine };
            r.stack.Push(routine);
            routines.Add(r);
            Advance(r);
            return r.handle;
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var r in routines)
                if (r.owner == (object)owner && r.root == routine) r.finished = true;
        }

        static void StopAll(MonoBehaviour owner)
        {
            foreach (var r in routines)
                if (r.owner == (object)owner) r.finished = true;
        }

        static void Advance(Routine r)
        {
            while (!r.finished)
            {
                var top = r.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    r.finished = true;
                    return;
                }
                if (!more)
                {
                    r.stack.Pop();
                    if (r.stack.Count > 0) continue;
                    r.finished = true;
                    r.handle.done = true;
                    return;
                }
                var y = top.Current;
                if (y is IEnumerator nested) { r.stack.Push(nested); continue; }
                if (y is Coroutine c && c.done) continue;
                r.wait = y;
                r.yieldFrame = frame;
                if (y is WaitForSeconds w) r.resumeAt = time + w.seconds;
                return;
            }
        }

        static bool Ready(Routine r)
        {
            switch (r.wait)
            {
                case WaitForSeconds _: return time >= r.resumeAt - 1e-6;
                case Coroutine c: return c.done;
                case AsyncOperation op: return op.done;
                default: return frame > r.yieldFrame;
            }
        }

        static void RunCoroutines()
        {
            foreach (var r in routines.ToArray())
            {
                if (r.finished) continue;
                if (!r.owner.IsAlive || !r.owner.go.activeInHierarchy) { r.finished = true; continue; }
                if (Ready(r)) Advance(r);
            }
            routines.RemoveAll(r => r.finished);
        }

        // ---- destruction ----

        internal static void MarkDestroy(Object obj)
        {
            if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                var all = go.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToArray();
                foreach (var g in all)
                    foreach (var c in g.components.ToArray())
                        if (c is MonoBehaviour mb && mb.awoken && !g.isAsset) SendMessage(mb, "OnDestroy");
                go.transform.parentField?.children.Remove(go.transform);
                foreach (var g in all)
                {
                    foreach (var c in g.components) Forget(c);
                    g.destroyed = true;
                    objects.Remove(g);
                }
            }
            else if (obj is Component comp)
            {
                if (comp is MonoBehaviour mb && mb.awoken) SendMessage(mb, "OnDestroy");
                Forget(comp);
                comp.go.components.Remove(comp);
            }
            else obj.destroyed = true;
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb) { behaviours.Remove(mb); StopAll(mb); }
        }

        static void RunDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                var list = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (var o in list) DestroyNow(o);
            }
        }

        // ---- scenes ----

        internal static AsyncOperation QueueLoad(string name)
        {
            if (!builders.TryGetValue(name, out var build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            var op = new AsyncOperation();
            // No load mode reaches this method, so the scene is always added beside those already
            // loaded. Unity's Single mode first unloads every loaded scene.
            sceneOps.Add(() => { Load(name, build); op.done = true; });
            return op;
        }

        internal static void Load(string name, System.Action build)
        {
            var scene = new SceneData { name = name };
            scenes.Add(scene);
            var outer = building;
            building = scene;
            deferDepth++;
            try { build(); }
            finally
            {
                building = outer;
                EndDefer();
            }
            SceneChanged?.Invoke(name, true);
        }

        internal static AsyncOperation QueueUnload(string name)
        {
            var scene = scenes.FirstOrDefault(s => s.name == name);
            if (scene == null)
            {
                Debug.LogError("Scene to unload is invalid");
                return null;
            }
            var op = new AsyncOperation();
            sceneOps.Add(() =>
            {
                foreach (var go in objects.Where(g => g.scene == scene && g.transform.parentField == null).ToArray())
                    DestroyNow(go);
                scene.loaded = false;
                scenes.Remove(scene);
                op.done = true;
                SceneChanged?.Invoke(name, false);
            });
            return op;
        }

        /// <summary>Completes an engine operation at the start of the next frame.</summary>
        internal static void QueueDone(AsyncOperation op, System.Action onDone = null)
        {
            sceneOps.Add(() => { onDone?.Invoke(); op.done = true; });
        }

        // ---- frame ----

        internal static void Step()
        {
            frame++;
            time += DeltaTime;
            Input.Latch();
            var ops = sceneOps.ToArray();
            sceneOps.Clear();
            foreach (var op in ops) op();

            RunStarts();
            // FixedUpdate runs exactly once per Step, whereas Unity runs it zero or more times a
            // frame as elapsed time requires.
            Broadcast("FixedUpdate");
            Physics2D.Simulate();
            RunStarts();
            Broadcast("Update");
            RunCoroutines();
            foreach (var go in LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go.components.ToArray())
                    if (!(c is MonoBehaviour) && (!(c is Behaviour b) || b.enabled) && !c.destroyed) c.EngineUpdate();
            }
            Broadcast("LateUpdate");
            guiText.Clear();
            // OnGUI is sent once per Step, whereas Unity calls it several times a frame, once for
            // each GUI event such as layout and repaint.
            Broadcast("OnGUI");
            RunDestroys();
        }

        internal static void Quit()
        {
            Broadcast("OnApplicationQuit", false);
        }

        internal static void Reset()
        {
            objects.Clear();
            behaviours.Clear();
            scenes.Clear();
            builders.Clear();
            guiText.Clear();
            pendingDestroy.Clear();
            pendingAwake.Clear();
            routines.Clear();
            sceneOps.Clear();
            deferDepth = 0;
            building = null;
            frame = 0;
            time = 0;
            SceneChanged = null;
        }
    }
}
