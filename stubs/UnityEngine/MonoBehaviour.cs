// Stands in for the Unity engine: MonoBehaviour, Invoke, coroutines and the messages sent by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awakened;
        internal bool started;
        internal bool live;

        public static void print(object message) => Debug.Log(message);

        /// <summary>Calls the method of that name (private allowed) after time seconds of scaled time.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Engine.time + time, period = -1 });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            if (repeatRate <= 0f)
            {
                Debug.LogError("Invoke repeat rate has to be larger than 0");
                repeatRate = -1f;
            }
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Engine.time + time, period = repeatRate });
        }

        public void CancelInvoke() => Engine.invokes.RemoveAll(i => ReferenceEquals(i.owner, this));

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.method == methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return Engine.invokes.Exists(i => ReferenceEquals(i.owner, this) && i.method == methodName);
        }

        /// <summary>Runs the routine at once up to its first yield. Refused on an inactive object.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(c);
            Engine.Step(c);
            return c;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in Engine.coroutines)
            {
                if (ReferenceEquals(c.owner, this) && c.routine == routine)
                    c.done = true;
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Engine.coroutines)
            {
                if (ReferenceEquals(c.owner, this))
                    c.done = true;
            }
        }
    }

    public class YieldInstruction
    {
    }

    /// <summary>Waits in scaled time.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal int frame;
        internal double until = -1;
        internal Coroutine inner;
        internal Coroutine waiter;
    }

    /// <summary>Finds a message method by name, the most derived declaration, private ones and
    /// those of base classes included, and calls it; exceptions are logged like the engine does.</summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<MethodInfo, bool> takesArg = new Dictionary<MethodInfo, bool>();

        internal static MethodInfo Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out MethodInfo found))
                return found;
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(all))
                {
                    if (m.Name == name && !m.IsAbstract && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
                    {
                        found = m;
                        break;
                    }
                }
            }
            cache[(type, name)] = found;
            if (found != null)
                takesArg[found] = found.GetParameters().Length == 1;
            return found;
        }

        internal static bool Send(MonoBehaviour b, string name, object arg = null)
        {
            MethodInfo m = Find(b.GetType(), name);
            if (m == null)
                return false;
            try
            {
                object result = m.Invoke(b, takesArg[m] ? new[] { arg } : null);
                if (result is IEnumerator routine)
                    b.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException ?? e);
            }
            return true;
        }

        internal static void LogException(Exception e)
        {
            string trace = e.StackTrace ?? "";
            int cut = trace.IndexOf("   at System.Reflection.", StringComparison.Ordinal);
            // The stub writes the exception to standard error, not to Unity's console. The trace
            // is cut at the first System.Reflection frame, so the Invoke frames from Messages.Send
            // do not appear.
            Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + Environment.NewLine + (cut >= 0 ? trace.Substring(0, cut) : trace).TrimEnd());
        }
    }
}
