// Stand-in for the Unity engine (UnityEngine): MonoBehaviour with coroutines, and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal readonly List<Coroutine> engineCoroutines = new List<Coroutine>();

        // Runs the routine at once up to its first yield; the rest runs in later frames.
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

        // Starts the IEnumerator method of that name (any visibility); StopCoroutine(name) stops it.
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Engine.FindMessage(GetType(), methodName, value != null);
            if (m == null) throw new MissingMethodException(GetType().Name, methodName);
            object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
            IEnumerator routine = (IEnumerator)Engine.Invoke(m, this, args);
            return Engine.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in engineCoroutines.ToArray())
                if (co.methodName == methodName) Engine.Stop(co);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.owner == this) Engine.Stop(routine);
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in engineCoroutines.ToArray()) Engine.Stop(co);
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }

    // Resumes the coroutine on the first frame at or after that many seconds of engine time.
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // A running coroutine; yielding it waits until it finishes.
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal int notBeforeFrame;
        internal double resumeAt;
        internal Coroutine waitFor;
        internal bool finished; // ran to the end, or was stopped
    }
}
