// Stand-in for Unity's MonoBehaviour (engine not available here): the script callbacks (Awake, OnEnable, Start,
// Update, ... found by reflection at any access level, the most derived one called once) and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enableNotified;

        // Awake the first time the object is active, then OnEnable while the script is enabled.
        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                Serialization.FillPlaceholders(this);
                Messages.Send(this, "Awake");
            }
            if (enabled && !enableNotified && !destroyed && gameObject.activeInHierarchy)
            {
                enableNotified = true;
                Messages.Send(this, "OnEnable");
            }
        }

        internal void Disable()
        {
            if (!enableNotified) return;
            enableNotified = false;
            Messages.Send(this, "OnDisable");
        }

        internal void Shutdown()
        {
            Disable();
            StopAllCoroutines();
            if (awoken) Messages.Send(this, "OnDestroy");
        }

        public Coroutine StartCoroutine(IEnumerator routine) => StartCoroutine(routine, null);

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            MethodInfo m = Messages.Find(GetType(), methodName, value is null ? 0 : 1);
            if (m is null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }), methodName);
        }

        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return new Coroutine(this, routine, methodName);
        }

        public void StopCoroutine(Coroutine routine) => Stop(c => c == routine);
        public void StopCoroutine(string methodName) => Stop(c => c.methodName == methodName);
        public void StopAllCoroutines() => Stop(c => true);

        void Stop(Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in Coroutine.running) if (c.owner == this && which(c)) c.done = true;
        }

        public static void print(object message) => Debug.Log(message);
    }

    // Finds and calls script methods by name, as the engine does for its messages.
    static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        // The most derived method of that name declared below MonoBehaviour, preferring the given parameter count.
        internal static MethodInfo Find(Type type, string name, int parameters)
        {
            if (cache.TryGetValue((type, name, parameters), out MethodInfo found)) return found;
            var candidates = new List<MethodInfo>();
            for (Type t = type; t is not null && t != typeof(MonoBehaviour); t = t.BaseType)
                candidates.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition));
            found = candidates.FirstOrDefault(m => m.GetParameters().Length == parameters) ?? candidates.FirstOrDefault();
            return cache[(type, name, parameters)] = found;
        }

        internal static void Send(MonoBehaviour mb, string name)
        {
            MethodInfo m = Find(mb.GetType(), name, 0);
            if (m is not null && m.GetParameters().Length == 0) Invoke(mb, m, null);
        }

        // Calls a script method; an exception is logged and the loop goes on, as in the engine.
        // A method that answers an IEnumerator (such as `IEnumerator Start`) runs as a coroutine.
        internal static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                if (m.Invoke(mb, args) is IEnumerator routine) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.ToString());
            }
        }
    }
}
