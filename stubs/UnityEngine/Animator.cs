/*
 * Stand-in for UnityEngine.Animator: plays nothing; records the triggers it is sent.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public List<string> m_triggers = new List<string>();

        public void SetTrigger(string name)
        {
            m_triggers.Add(name);
        }
    }
}
