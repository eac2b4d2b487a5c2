// Stand-in for the Unity engine (UnityEngine): the engine itself (object registry, lifecycle, frames, coroutines,
// destruction, cloning). Engine.Frame/Reset are the host's entry points, not a Unity API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private const double Eps = 1e-4;

        private static double sTime;
        private static int sFrame;
        private static bool sInFrame;
        private static readonly List<GameObject> sObjects = new List<GameObject>();
        private static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, double>> sPendingDestroys = new List<KeyValuePair<Object, double>>();
        private static readonly Dictionary<string, MethodInfo> sMethods = new Dictionary<string, MethodInfo>();

        // Engine seconds since start (or the last Reset).
        public static float time { get { return (float)sTime; } }
        // Seconds the current/last frame advanced.
        public static float deltaTime { get; private set; }
        // Number of frames run.
        public static int frameCount { get { return sFrame; } }

        // Snapshot of every live GameObject, in creation order.
        public static GameObject[] Objects { get { return sObjects.ToArray(); } }

        // One frame: advance time, run pending Starts, Updates, due coroutines, then end-of-frame destroys.
        public static void Frame(float seconds)
        {
            sFrame++;
            sTime += seconds;
            deltaTime = seconds;
            sInFrame = true;
            // Unlike Unity, which logs an exception thrown by Start or Update and goes on with the
            // next behaviour, an exception here leaves Frame at once. The remaining Starts,
            // Updates, coroutines and due destroys of this frame are skipped, and the exception
            // reaches the host. The finally block still clears sInFrame.
            try
            {
                List<MonoBehaviour> live = LiveBehaviours();
                foreach (MonoBehaviour mb in live)
                {
                    if (mb.started || !mb.awoken || !mb.isActiveAndEnabled || mb.destroyed) continue;
                    mb.started = true;
                    MethodInfo m = FindMessage(mb.GetType(), "Start", false);
                    if (m == null) continue;
                    object r = Invoke(m, mb, null);
                    if (r is IEnumerator routine) StartCoroutine(mb, routine, null);
                }
                // Update is the only per-frame message. Unlike Unity, the engine never calls
                // FixedUpdate or LateUpdate, so game code that relies on them gets no call from a
                // frame.
                foreach (MonoBehaviour mb in LiveBehaviours())
                {
                    if (!mb.started || !mb.isActiveAndEnabled || mb.destroyed) continue;
                    Call(mb, "Update");
                }
                foreach (Coroutine co in sCoroutines.ToArray())
                {
                    if (co.finished || co.notBeforeFrame > sFrame || sTime + Eps < co.resumeAt) continue;
                    if (co.waitFor != null && !co.waitFor.finished) continue;
                    co.waitFor = null;
                    Step(co);
                }
                RunDueDestroys();
            }
            finally
            {
                sInFrame = false;
            }
        }

        // Drops every object, coroutine, pending destroy, Resources registration and PlayerPrefs key; time back to
        // 0; Screen and Application back to their defaults. Like a scene unload, active behaviours get OnDisable first.
        public static void Reset()
        {
            foreach (GameObject go in sObjects.ToArray())
            {
                if (go.transform.parent == null && go.activeInHierarchy) DeactivateTree(go);
            }
            // Objects and components are only flagged destroyed. A Unity scene unload calls
            // OnDestroy on every awoken behaviour, but Reset calls no OnDestroy, only the
            // OnDisable given above.
            foreach (GameObject go in sObjects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            foreach (Coroutine co in sCoroutines) co.finished = true;
            sObjects.Clear();
            sCoroutines.Clear();
            sPendingDestroys.Clear();
            sTime = 0;
            sFrame = 0;
            deltaTime = 0f;
            sInFrame = false;
            Resources.Reset();
            PlayerPrefs.DeleteAll();
            Screen.width = 1136;
            Screen.height = 640;
            Application.Reset();
        }

        internal static void Register(GameObject go) { sObjects.Add(go); }

        private static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in sObjects)
                foreach (Component c in go.components)
                    if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        // ---- reflection ----

        // Instance method of that name declared on the type or a base type, any visibility. With wantArg a
        // one-parameter overload is preferred, else a parameterless one; overloads with more parameters are ignored.
        internal static MethodInfo FindMessage(Type type, string name, bool wantArg)
        {
            string key = type.AssemblyQualifiedName + "|" + name + "|" + wantArg;
            if (sMethods.TryGetValue(key, out MethodInfo found)) return found;
            MethodInfo none = null, one = null;
            for (Type t = type; t != null && none == null && one == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n == 0 && none == null) none = m;
                    else if (n == 1 && one == null) one = m;
                }
            }
            found = wantArg ? (one ?? none) : (none ?? one);
            sMethods[key] = found;
            return found;
        }

        // Invokes without wrapping: an exception of the game code reaches the caller as it was thrown.
        internal static object Invoke(MethodInfo m, object target, object[] args)
        {
            if (args == null && m.GetParameters().Length == 1)
            {
                Type pt = m.GetParameters()[0].ParameterType;
                args = new object[] { pt.IsValueType ? Activator.CreateInstance(pt) : null };
            }
            return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        private static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMessage(mb.GetType(), name, false);
            if (m != null && m.GetParameters().Length == 0) Invoke(m, mb, null);
        }

        // ---- activation ----

        // Called after go's activeSelf or parent changed; wasActive is its activeInHierarchy before.
        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now == wasActive) return;
            if (now) ActivateTree(go);
            else DeactivateTree(go);
        }

        // Awake (first time) and OnEnable for every component of go and its active descendants.
        internal static void ActivateTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (c.destroyed || c.mGameObject != go) continue;
                ActivateComponent(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (child.mGameObject.activeSelf && child.mGameObject.transform.parent == go.transform)
                    ActivateTree(child.mGameObject);
            }
        }

        internal static void ActivateComponent(Component c)
        {
            GameObject go = c.mGameObject;
            if (!c.awoken)
            {
                c.awoken = true;
                if (c is MonoBehaviour mb0) Call(mb0, "Awake");
            }
            if (c is MonoBehaviour mb && mb.enabled && !mb.enabledCalled && !mb.destroyed && go.activeInHierarchy)
            {
                mb.enabledCalled = true;
                Call(mb, "OnEnable");
            }
        }

        // OnDisable for every enabled component of go and its descendants that were active; their coroutines stop.
        internal static void DeactivateTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (!c.destroyed && c.mGameObject == go) DeactivateComponent(c);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.mGameObject.activeSelf) DeactivateTree(child.mGameObject);
        }

        private static void DeactivateComponent(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            if (mb.enabledCalled)
            {
                mb.enabledCalled = false;
                Call(mb, "OnDisable");
            }
            mb.StopAllCoroutines();
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || mb.destroyed || mb.mGameObject == null || !mb.awoken) return;
            if (!mb.mGameObject.activeInHierarchy) return;
            if (mb.enabled && !mb.enabledCalled)
            {
                mb.enabledCalled = true;
                Call(mb, "OnEnable");
            }
            else if (!mb.enabled && mb.enabledCalled)
            {
                mb.enabledCalled = false;
                Call(mb, "OnDisable");
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine co = new Coroutine { owner = owner, methodName = methodName };
            if (routine == null) throw new ArgumentNullException(nameof(routine));
            if (owner.destroyed || owner.mGameObject == null || !owner.mGameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                co.finished = true;
                return co;
            }
            co.stack.Push(routine);
            owner.engineCoroutines.Add(co);
            sCoroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void Stop(Coroutine co)
        {
            co.finished = true;
            co.owner.engineCoroutines.Remove(co);
            sCoroutines.Remove(co);
        }

        // Runs the coroutine up to its next yield and records what it waits for.
        private static void Step(Coroutine co)
        {
            while (!co.finished)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch
                {
                    Stop(co);
                    throw;
                }
                if (co.finished) return; // stopped from inside
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { Stop(co); return; }
                    continue; // the enclosing routine goes on at once
                }
                object y = top.Current;
                co.notBeforeFrame = sFrame + 1;
                co.resumeAt = 0;
                if (y is WaitForSeconds w) co.resumeAt = sTime + w.seconds;
                else if (y is Coroutine other) { if (!other.finished) co.waitFor = other; }
                else if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                return;
            }
        }

        // ---- destruction ----

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (obj == null || obj.destroyed) return;
            sPendingDestroys.Add(new KeyValuePair<Object, double>(obj, sTime + t));
        }

        private static void RunDueDestroys()
        {
            while (true)
            {
                List<Object> due = new List<Object>();
                for (int i = 0; i < sPendingDestroys.Count; i++)
                {
                    if (sPendingDestroys[i].Value > sTime + Eps) continue;
                    due.Add(sPendingDestroys[i].Key);
                    sPendingDestroys.RemoveAt(i--);
                }
                if (due.Count == 0) return;
                foreach (Object obj in due) DestroyNow(obj);
            }
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) DeactivateTree(go);
                List<GameObject> tree = new List<GameObject>();
                Collect(go, tree);
                foreach (GameObject g in tree)
                    foreach (Component c in g.components.ToArray())
                        DestroyComponentState(c);
                foreach (GameObject g in tree)
                {
                    g.destroyed = true;
                    sObjects.Remove(g);
                }
                go.transform.SetParentQuiet(null);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the Transform component is not allowed; destroy the GameObject instead.");
            }
            else if (obj is Component comp)
            {
                if (comp is MonoBehaviour mb && mb.enabledCalled)
                {
                    mb.enabledCalled = false;
                    Call(mb, "OnDisable");
                }
                DestroyComponentState(comp);
                if (comp.mGameObject != null) comp.mGameObject.components.Remove(comp);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform child in go.transform.children) Collect(child.mGameObject, into);
        }

        private static void DestroyComponentState(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
                if (mb.awoken) Call(mb, "OnDestroy");
                mb.StopAllCoroutines();
            }
            c.destroyed = true;
        }

        // ---- cloning ----

        // Object.Instantiate: a GameObject or Component is cloned with its whole hierarchy (the clone of a Component
        // is the matching component of the cloned object); any other Object gets a shallow copy.
        internal static Object Clone(Object original, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original as GameObject ?? (original as Component)?.mGameObject;
            if (srcRoot == null)
            {
                Object copy = (Object)CloneShallow(original);
                // MemberwiseClone leaves reference-type fields such as lists shared between the
                // original and the copy. Unity's Instantiate gives the copy its own serialized
                // data.
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CloneTree(srcRoot, map, pairs);
            foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);

            root.name = srcRoot.name + "(Clone)";
            if (parent == null) root.transform.localPosition = srcRoot.transform.position;
            else root.transform.SetParentQuiet(parent);
            if (root.activeInHierarchy) ActivateTree(root);
            return map[original];
        }

        private static object CloneShallow(object o)
        {
            MethodInfo mc = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
            object copy = mc.Invoke(o, null);
            ((Object)copy).destroyed = false;
            return copy;
        }

        private static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject dst = new GameObject(src.name);
            dst.tag = src.tag;
            dst.SetActiveQuiet(src.activeSelf);
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.localScale = src.transform.localScale;
            dst.transform.rotation = src.transform.rotation;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                dst.Attach(nc);
                map[c] = nc;
                pairs.Add(new KeyValuePair<Component, Component>(c, nc));
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject dc = CloneTree(child.mGameObject, map, pairs);
                dc.transform.SetParentQuiet(dst.transform);
            }
            return dst;
        }

        // Copies the fields Unity would serialize: public ones and [SerializeField] ones of the game's types, every
        // field of the engine/NGUI stand-in types (their state is what the editor stores). Delegates, readonly and
        // [NonSerialized] fields and collections other than arrays and List<T> keep the new instance's value.
        // References into the cloned hierarchy are pointed at the clones; lists and arrays are new.
        private static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour b) ((Behaviour)dst).SetEnabledQuiet(b.enabled);
            Assembly engineAssembly = typeof(Engine).Assembly;
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool standIn = t.Assembly == engineAssembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!standIn && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    Type ft = f.FieldType;
                    if (typeof(Delegate).IsAssignableFrom(ft)) continue;
                    if (ft.IsGenericType && ft.GetGenericTypeDefinition() != typeof(List<>)) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            }
        }

        private static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object clone) ? clone : o;
            if (v is Delegate) return null;
            if (v is Array a)
            {
                Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
                return na;
            }
            Type t = v.GetType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList src = (IList)v;
                IList nl = (IList)Activator.CreateInstance(t);
                foreach (object e in src) nl.Add(Remap(e, map));
                return nl;
            }
            // Any other reference value, such as an instance of a plain class, ends up shared by
            // the original and the clone. Unity instead copies the fields of a [Serializable]
            // class by value into the clone.
            return v;
        }
    }
}
