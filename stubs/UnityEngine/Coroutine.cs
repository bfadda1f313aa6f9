/*
 * Stand-in for UnityEngine.Coroutine: an iterator run by frames. It runs at once up to its first
 * yield; `yield return null` (or any other value) resumes it next frame after Update,
 * WaitForEndOfFrame at the end of the frame, a Coroutine when that one ends, an IEnumerator runs
 * nested. It stops when its owner is disabled by deactivation or destroyed.
 */
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal static List<Coroutine> s_running = new List<Coroutine>();

        private MonoBehaviour m_owner;
        private Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        private object m_wait;
        private int m_frame;
        private bool m_done;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { m_owner = owner };
            c.m_stack.Push(routine);
            s_running.Add(c);
            c.Advance();
            return c;
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in s_running.ToArray())
                if ((object)c.m_owner == owner)
                    c.Stop();
        }

        // Resumes the coroutines due now: those waiting a frame, or those waiting for its end.
        internal static void Resume(bool endOfFrame)
        {
            foreach (Coroutine c in s_running.ToArray())
                if (!c.m_done && (c.m_wait is WaitForEndOfFrame) == endOfFrame && (endOfFrame || c.m_frame < Time.frameCount)
                    && !(c.m_wait is Coroutine w && !w.m_done))
                    c.Advance();
        }

        private void Advance()
        {
            while (!m_done)
            {
                IEnumerator top = m_stack.Peek();
                if (!top.MoveNext())
                {
                    m_stack.Pop();
                    if (m_stack.Count == 0)
                        Stop();
                    continue;
                }
                if (top.Current is IEnumerator inner)
                {
                    m_stack.Push(inner);
                    continue;
                }
                m_wait = top.Current;
                m_frame = Time.frameCount;
                return;
            }
        }

        private void Stop()
        {
            m_done = true;
            s_running.Remove(this);
        }
    }
}
