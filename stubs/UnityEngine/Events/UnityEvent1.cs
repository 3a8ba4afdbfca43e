// Stand-in for Unity's UnityEvent<T0>: a list of one-argument runtime listeners called in order by Invoke.
using System;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public UnityEvent()
        {
        }

        public void AddListener(UnityAction<T0> call)
        {
            AddCall(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate call in GetCalls())
            {
                ((UnityAction<T0>)call)(arg0);
            }
        }
    }
}
