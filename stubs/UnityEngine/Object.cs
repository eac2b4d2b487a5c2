// Stand-in for the Unity engine (UnityEngine): Object, Component, Behaviour and the SerializeField attribute.
using System;

namespace UnityEngine
{
    public class Object
    {
        private string mName;
        internal bool destroyed;

        public virtual string name
        {
            get { return mName ?? ""; }
            set { mName = value; }
        }

        // Clones the object; a GameObject or Component is cloned with its whole hierarchy (see Engine.Clone).
        public static Object Instantiate(Object original) { return Engine.Clone(original, null); }
        public static Object Instantiate(Object original, Transform parent) { return Engine.Clone(original, parent); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Engine.Clone(original, parent); }

        // Destroyed at the end of the current frame (or of the next one when called between frames).
        public static void Destroy(Object obj) { Engine.ScheduleDestroy(obj, 0f); }
        // Destroyed at the end of the first frame at least t seconds of engine time later.
        public static void Destroy(Object obj, float t) { Engine.ScheduleDestroy(obj, t); }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }
    }

    public class Component : Object
    {
        internal GameObject mGameObject;
        internal bool awoken;

        public GameObject gameObject { get { return mGameObject; } }
        public Transform transform { get { return mGameObject == null ? null : mGameObject.transform; } }

        public override string name
        {
            get { return mGameObject != null ? mGameObject.name : base.name; }
            set { if (mGameObject != null) mGameObject.name = value; else base.name = value; }
        }

        public string tag
        {
            get { return mGameObject.tag; }
            set { mGameObject.tag = value; }
        }

        public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return mGameObject.GetComponent(type); }
        public void SendMessage(string methodName, object value = null) { mGameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        private bool mEnabled = true;
        internal bool enabledCalled; // OnEnable ran and OnDisable has not since

        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value) return;
                mEnabled = value;
                Engine.EnabledChanged(this);
            }
        }

        internal void SetEnabledQuiet(bool value) { mEnabled = value; }

        public bool isActiveAndEnabled { get { return mEnabled && mGameObject != null && mGameObject.activeInHierarchy; } }
    }

    // Marks a non-public field that Instantiate copies like a public one.
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
