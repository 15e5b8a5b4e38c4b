// Stand-in only: Unity's player loop, which a host (the example, a test) drives frame by frame.
// It keeps Unity's order: Awake and OnEnable when a component comes alive on an active object,
// Start before a behaviour's first Update, then FixedUpdate, Update, coroutines and LateUpdate,
// for active and enabled behaviours only; destroyed objects go at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Called after a scene load has cleared the old scene, so a host can build the next one.</summary>
        public static event Action<string> SceneLoaded;

        /// <summary>Runs one frame of the given length.</summary>
        public static void RunFrame(float deltaTime = 1f / 60f)
        {
            Time.Advance(deltaTime);
            RunStarts();
            // FixedUpdate runs exactly once per frame, whatever deltaTime is; Unity runs it zero
            // or more times per frame to keep a fixed timestep, so a long frame gets several calls
            // there.
            foreach (MonoBehaviour mb in Runnable()) Invoke(mb, "FixedUpdate", null);
            foreach (MonoBehaviour mb in Runnable()) Invoke(mb, "Update", null);
            RunCoroutines();
            foreach (MonoBehaviour mb in Runnable()) Invoke(mb, "LateUpdate", null);
            Input.EndFrame();
            FlushDestroyQueue();
        }

        /// <summary>Runs frames until the given game time has passed.</summary>
        public static void RunSeconds(float seconds, float deltaTime = 1f / 60f)
        {
            for (float t = 0f; t < seconds - 1e-5f; t += deltaTime) RunFrame(deltaTime);
        }

        static bool loading;

        /// <summary>
        /// Builds a scene as Unity loads one: objects made and wired inside build get Awake and
        /// OnEnable only after build returns, in the order they were made.
        /// </summary>
        public static void BuildScene(Action build)
        {
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.awoken && !mb.destroyed && mb.go.activeInHierarchy) Wake(mb);
        }

        /// <summary>Forgets every object, coroutine and cached PlayerPrefs value, as a fresh start of the player.</summary>
        public static void ResetAll()
        {
            foreach (GameObject go in objects.ToArray()) go.destroyed = true;
            foreach (MonoBehaviour mb in behaviours) mb.destroyed = true;
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); destroyQueue.Clear();
            SceneLoaded = null;
            Time.Reset();
            Input.Reset();
            Application.Reset();
            SceneManagement.SceneManager.Reset();
            PlayerPrefs.Unload();
            Physics.gravity = new Vector3(0f, -9.81f, 0f);
            Random.InitState(Environment.TickCount);
        }

        internal static IEnumerable<GameObject> LiveObjects() => objects.Where(g => !g.destroyed).ToArray();

        internal static IEnumerable<Object> LiveComponents(Type type)
        {
            if (type == typeof(GameObject)) return LiveObjects().Where(g => g.activeInHierarchy);
            return AllComponents(type).Cast<Component>().Where(c => c.gameObject.activeInHierarchy).ToArray();
        }

        internal static IEnumerable<Object> AllComponents(Type type) =>
            objects.Where(g => !g.destroyed).SelectMany(g => g.components)
                .Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();

        static IEnumerable<MonoBehaviour> Runnable() =>
            behaviours.ToArray().Where(mb => !mb.destroyed && mb.started && mb.enabled && mb.go.activeInHierarchy);

        internal static void Register(GameObject go) => objects.Add(go);

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
                if (c.go.activeInHierarchy && !loading) Wake(mb);
            }
        }

        static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Invoke(mb, "Awake", null);
            }
            if (mb.enabled && !mb.destroyed && mb.go.activeInHierarchy) Invoke(mb, "OnEnable", null);
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            foreach (MonoBehaviour mb in Hierarchy(go).Where(g => g == go || g.activeSelfFlag)
                         .SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray())
            {
                if (mb.destroyed) continue;
                if (nowActive) { if (!loading) Wake(mb); }
                else if (mb.enabled && mb.awoken) Invoke(mb, "OnDisable", null);
            }
            if (!nowActive)
                foreach (Coroutine co in coroutines)
                    if (!co.owner.go.activeInHierarchy) co.done = true;
        }

        static IEnumerable<GameObject> Hierarchy(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
                foreach (GameObject g in Hierarchy(child.gameObject)) yield return g;
        }

        static void RunStarts()
        {
            for (int guard = 0; guard < 100; guard++)
            {
                var pending = behaviours.ToArray()
                    .Where(mb => !mb.destroyed && !mb.started && mb.enabled && mb.go.activeInHierarchy).ToArray();
                if (pending.Length == 0) return;
                foreach (MonoBehaviour mb in pending)
                {
                    if (mb.destroyed || mb.started || !mb.enabled || !mb.go.activeInHierarchy) continue;
                    mb.started = true;
                    Invoke(mb, "Start", null);
                }
            }
        }

        /// <summary>The named method, private or inherited, as Unity's messages find it.</summary>
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(flags).Where(m => m.Name == name && m.GetParameters().Length <= 1)
                    .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            methods[(type, name)] = found;
            return found;
        }

        /// <summary>Sends a message to one behaviour; true if it has the method.</summary>
        internal static bool Invoke(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
            object result;
            try { result = m.Invoke(mb, args); }
            catch (TargetInvocationException e)
            {
                // The behaviour's exception is rethrown to the host with its original stack, which
                // ends the frame at that point; Unity logs an exception thrown from a message and
                // goes on with the other behaviours.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            // Any message that returns an IEnumerator starts a coroutine here, Update, FixedUpdate
            // and LateUpdate included; Unity allows this for Start and some other messages, but
            // reports an Update that is a coroutine as a script error.
            if (result is IEnumerator routine) StartCoroutine(mb, routine);
            return true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            if (!owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                co.done = true;
                return co;
            }
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.owner.destroyed || !co.owner.go.activeInHierarchy) { co.done = true; continue; }
                if (Ready(co)) Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        static bool Ready(Coroutine co)
        {
            switch (co.waitFor)
            {
                case float until: return Time.time >= until - 1e-5f;
                case Coroutine inner: return inner.done;
                case int frame: return Time.frameCount > frame;
                default: return true;
            }
        }

        static void Step(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                if (!top.MoveNext()) { co.stack.Pop(); continue; }
                object y = top.Current;
                switch (y)
                {
                    case WaitForSeconds w: co.waitFor = Time.time + w.seconds; return;
                    case Coroutine inner: co.waitFor = inner; return;
                    case IEnumerator nested: co.stack.Push(nested); continue;
                    // Any value not matched above, null included, resumes the coroutine in the
                    // next frame, after Update; Unity resumes instructions such as
                    // WaitForFixedUpdate or WaitForEndOfFrame at their own point in the frame.
                    default: co.waitFor = Time.frameCount; return;
                }
            }
            co.done = true;
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!ReferenceEquals(obj, null)) destroyQueue.Add(obj);
        }

        static void FlushDestroyQueue()
        {
            Object[] queued = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (Object obj in queued) DestroyNow(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (GameObject g in Hierarchy(go).Reverse().ToArray())
                {
                    foreach (Component c in g.components.ToArray()) DestroyComponent(c);
                    g.destroyed = true;
                    objects.RemoveAll(o => ReferenceEquals(o, g));
                }
                go.transform.parent?.children.RemoveAll(t => ReferenceEquals(t, go.transform));
            }
            else if (obj is Transform t) Debug.LogError("Can't destroy Transform component of '" + t.name + "'.");
            else if (obj is Component c) DestroyComponent(c);
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (mb.awoken && mb.enabled && mb.go.activeInHierarchy) Invoke(mb, "OnDisable", null);
                if (mb.awoken) Invoke(mb, "OnDestroy", null);
                behaviours.RemoveAll(b => ReferenceEquals(b, mb));
                foreach (Coroutine co in coroutines) if (co.owner == (object)mb) co.done = true;
            }
            c.destroyed = true;
            if (!(c is Transform)) c.go.components.RemoveAll(x => ReferenceEquals(x, c));
        }

        /// <summary>Unity's scene change: every object not kept by DontDestroyOnLoad goes.</summary>
        internal static void LoadScene(string name)
        {
            // The old scene is cleared at once, inside the call; Unity's SceneManager.LoadScene
            // finishes loading on the next frame, so the old scene's objects go on running until
            // then.
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keptOnLoad) DestroyNow(go);
            destroyQueue.RemoveAll(d => d.destroyed);
            SceneLoaded?.Invoke(name);
        }

        /// <summary>Object.Instantiate: copies a GameObject with its children and its components' values.</summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // Only a GameObject or a component can be copied; Unity's Instantiate also clones
            // other objects, such as a Material, where this throws the ArgumentException that
            // Unity gives for null.
            if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>();
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            foreach (var pair in map.ToArray())
                if (pair.Key is Component from && !(from is Transform))
                {
                    CopyFields(from, (Component)pair.Value, map);
                    if (from is Behaviour b) ((Behaviour)pair.Value).enabled = b.enabled;
                }
            foreach (GameObject g in Hierarchy(copy).ToArray())
                foreach (Component c in g.components.ToArray())
                    if (g.activeInHierarchy) Added(c); else if (c is MonoBehaviour mb) behaviours.Add(mb);
            return original is Component oc ? (Object)map[oc] : copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.activeSelfFlag = source.activeSelfFlag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            Transform t = copy.transform;
            if (parent != null) { parent.children.Add(t); t.SetParentRaw(parent); }
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, t, map);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool engineType = t.Assembly == typeof(Object).Assembly;
                    bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
                    if (f.IsNotSerialized || f.IsInitOnly || (!engineType && !serialized)) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out object mapped)) return mapped;
            if (value is Array a)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object o in list) copy.Add(Remap(o, map));
                return copy;
            }
            // Any other reference value, such as an instance of a [Serializable] class, is shared
            // by the copy; Unity's Instantiate gives a serialized class value its own copy in the
            // clone.
            return value;
        }
    }
}
