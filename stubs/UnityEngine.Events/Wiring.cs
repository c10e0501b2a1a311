// Stand-in for the Unity inspector's event wiring (Unity engine editor): lets the host's scene and
// prefab builders add a persistent call to a UnityEvent (a button's OnClick list, a slider's On Value
// Changed list), as a designer does in the inspector.
using System;
using UnityEngine.Events;

namespace StandIn
{
    public static class Wiring
    {
        /// <summary>
        /// Adds a persistent call of <paramref name="method"/> on <paramref name="target"/> to
        /// <paramref name="e"/>. The method is an instance method (public or private) with no
        /// parameter or one taking the event's argument; an unknown method is an error, as the
        /// inspector only offers methods that exist.
        /// </summary>
        public static void AddPersistentListener(UnityEventBase e, UnityEngine.Object target, string method)
        {
            if (e == null) throw new ArgumentNullException(nameof(e));
            if (ReferenceEquals(target, null)) throw new ArgumentNullException(nameof(target));
            if (UnityEventBase.FindMethod(target.GetType(), method, e.ArgumentType) == null)
                throw new ArgumentException($"{target.GetType().Name} has no method {method} that this event can call", nameof(method));
            e.persistentCalls.Add(new PersistentCall { target = target, methodName = method });
        }
    }
}
