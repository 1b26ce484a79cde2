// Stand-in for the engine's events (UnityEngine.Events).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public abstract class UnityEventBase { }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> _listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => _listeners.Add(call);
        public void RemoveAllListeners() => _listeners.Clear();

        /// <summary>
        /// No inspector-set listeners, unlike Unity's UnityEvent.
        /// </summary>
        public void Invoke()
        {
            foreach (var listener in _listeners.ToList())
            {
                listener();
            }
        }
    }
}
