// Stand-in for the Unity engine (UnityEngine): GameObject, a named node holding its Transform and components.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private readonly Transform mTransform;
        private bool mActiveSelf = true;

        public GameObject() : this("New Game Object") { }

        // A new active root object, registered with the engine.
        public GameObject(string name)
        {
            this.name = name;
            tag = "Untagged";
            mTransform = new Transform();
            Attach(mTransform);
            Engine.Register(this);
        }

        public string tag { get; set; }
        public Transform transform { get { return mTransform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return mActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !mActiveSelf) return false;
                Transform p = mTransform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (destroyed || mActiveSelf == value) return;
            bool was = activeInHierarchy;
            mActiveSelf = value;
            Engine.ActiveChanged(this, was);
        }

        internal void SetActiveQuiet(bool value) { mActiveSelf = value; }

        internal void Attach(Component c)
        {
            c.mGameObject = this;
            components.Add(c);
        }

        // First component that is a T (subclasses and interfaces match), else null.
        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        // Every component, Transform first, in the order they were added.
        public Component[] GetComponents() { return components.ToArray(); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        // Adds a new component; on an active object its Awake and OnEnable run at once.
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (activeInHierarchy) Engine.ActivateComponent(c);
            return c;
        }

        // Calls the method of that name (any visibility, 0 or 1 parameter) on each MonoBehaviour, in component
        // order. Inactive objects get no messages; a missing method is skipped.
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed || c.mGameObject != this) continue;
                MethodInfo m = Engine.FindMessage(c.GetType(), methodName, value != null);
                if (m == null) continue;
                ParameterInfo[] ps = m.GetParameters();
                object[] args = null;
                if (ps.Length == 1)
                {
                    object arg = value;
                    if (arg == null && ps[0].ParameterType.IsValueType) arg = Activator.CreateInstance(ps[0].ParameterType);
                    args = new object[] { arg };
                }
                Engine.Invoke(m, c, args);
            }
        }
    }
}
