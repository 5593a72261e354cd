// Stand-in for UnityEngine.Events (UnityEvent, UnityAction): runtime listeners only; Invoke calls the
// listeners present when it starts, so a listener may add or remove listeners while it runs.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    /// <summary>
    /// Unity also has two- and four-argument UnityAction and UnityEvent; only zero, one and three
    /// arguments exist here.
    /// </summary>
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    [Serializable]
    public abstract class UnityEventBase { }

    [Serializable]
    public abstract class UnityEventBase<A> : UnityEventBase where A : Delegate
    {
        List<A> calls = new List<A>();

        public void AddListener(A call)
        {
            calls.Add(call);
        }

        public void RemoveListener(A call)
        {
            calls.RemoveAll(c => c.Equals(call));
        }

        public void RemoveAllListeners()
        {
            calls.Clear();
        }

        protected A[] Calls()
        {
            return calls.ToArray();
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase<UnityAction>
    {
        public void Invoke()
        {
            foreach (var c in Calls()) c();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase<UnityAction<T0>>
    {
        public void Invoke(T0 arg0)
        {
            foreach (var c in Calls()) c(arg0);
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase<UnityAction<T0, T1, T2>>
    {
        public void Invoke(T0 arg0, T1 arg1, T2 arg2)
        {
            foreach (var c in Calls()) c(arg0, arg1, arg2);
        }
    }
}
