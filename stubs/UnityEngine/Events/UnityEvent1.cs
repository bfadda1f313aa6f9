/*
 * Stand-in for UnityEngine.Events.UnityEvent<T0>: listeners that take one argument.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent<T0>
    {
        private List<UnityAction<T0>> m_calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            m_calls.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            // Only added listeners run; Unity also runs inspector-set ones.
            foreach (UnityAction<T0> call in m_calls.ToArray())
            {
                call(arg0);
            }
        }
    }
}
