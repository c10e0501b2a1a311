// Stand-in for UnityEngine.Events (Unity engine): UnityEvent with its runtime listeners and its
// persistent (inspector-wired) calls; Invoke calls the persistent targets' methods by reflection,
// then the runtime listeners, as Unity does.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>One inspector-wired call: a method on a target object, named as the inspector stores it.</summary>
    internal class PersistentCall
    {
        internal Object target;
        internal string methodName;
    }

    public abstract class UnityEventBase
    {
        // Copied and remapped by the engine's Instantiate, like Unity's serialized calls.
        internal List<PersistentCall> persistentCalls = new List<PersistentCall>();

        // Runtime listeners are not serialized: Instantiate does not copy them.
        private readonly List<Delegate> listeners = new List<Delegate>();

        /// <summary>The event's argument type, or null for an event without one.</summary>
        internal abstract Type ArgumentType { get; }

        internal void AddDelegate(Delegate d)
        {
            if (d != null) listeners.Add(d);
        }

        internal void RemoveDelegate(Delegate d) => listeners.RemoveAll(x => x.Equals(d));

        /// <summary>The instance method the inspector would call: one taking the event's argument, else one with no parameter.</summary>
        internal static MethodInfo FindMethod(Type targetType, string name, Type argType)
        {
            MethodInfo noArg = null;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = targetType; t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (argType != null && ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(argType)) return m;
                    if (ps.Length == 0 && noArg == null) noArg = m;
                }
            }
            return noArg;
        }

        /// <summary>Calls the persistent targets' methods (skipping destroyed targets), then returns the
        /// runtime listeners as they stood when the call began, for the caller to run.</summary>
        internal Delegate[] InvokePersistent(object arg)
        {
            // Snapshot both lists first: listeners added or removed during the call take effect next time.
            Delegate[] snapshot = listeners.ToArray();
            Type argType = ArgumentType;
            foreach (PersistentCall call in persistentCalls.ToArray())
            {
                if (call == null || call.target == null || string.IsNullOrEmpty(call.methodName)) continue;
                MethodInfo m = FindMethod(call.target.GetType(), call.methodName, argType);
                if (m == null) continue;
                object[] args = m.GetParameters().Length == 1 ? new[] { arg } : null;
                m.Invoke(call.target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            return snapshot;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        internal override Type ArgumentType => null;

        public void AddListener(UnityAction call) => AddDelegate(call);

        public void RemoveListener(UnityAction call) => RemoveDelegate(call);

        public void Invoke()
        {
            foreach (Delegate d in InvokePersistent(null)) ((UnityAction)d)();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        internal override Type ArgumentType => typeof(T0);

        public void AddListener(UnityAction<T0> call) => AddDelegate(call);

        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in InvokePersistent(arg0)) ((UnityAction<T0>)d)(arg0);
        }
    }
}
