// Stand-in for Unity's Coroutine: a running IEnumerator of a MonoBehaviour, stepped by the engine each frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { NextFrame, Seconds, EndOfFrame, Routine, Operation, Custom, None }

        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal readonly string m_MethodName;
        internal bool m_Done;
        internal Wait m_Wait = Wait.None;
        internal double m_WakeTime;
        internal object m_WaitOn;
        internal readonly List<Coroutine> m_Waiters = new List<Coroutine>();

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_MethodName = methodName;
        }

        // Whether the thing this coroutine yielded on lets it go on in the given phase.
        internal bool Ready(bool endOfFrame)
        {
            switch (m_Wait)
            {
                case Wait.NextFrame: return !endOfFrame;
                case Wait.Seconds: return !endOfFrame && Engine.s_Time >= m_WakeTime - Engine.TimeEpsilon;
                case Wait.EndOfFrame: return endOfFrame;
                case Wait.Operation: return !endOfFrame && ((AsyncOperation)m_WaitOn).isDone;
                case Wait.Custom: return !endOfFrame && !((CustomYieldInstruction)m_WaitOn).keepWaiting;
                default: return false;
            }
        }

        // Runs the routine to its next yield and records what it waits for.
        internal void Step()
        {
            while (true)
            {
                if (m_Done) return;
                m_Wait = Wait.None;
                m_WaitOn = null;
                bool more;
                try
                {
                    more = m_Routine.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                }
                if (m_Done) return;
                if (!more)
                {
                    Engine.FinishCoroutine(this);
                    return;
                }
                object y = m_Routine.Current;
                if (y == null)
                {
                    m_Wait = Wait.NextFrame;
                }
                else if (y is WaitForSeconds)
                {
                    m_Wait = Wait.Seconds;
                    m_WakeTime = Engine.s_Time + ((WaitForSeconds)y).m_Seconds;
                }
                else if (y is WaitForEndOfFrame)
                {
                    m_Wait = Wait.EndOfFrame;
                }
                else if (y is Coroutine)
                {
                    Coroutine c = (Coroutine)y;
                    if (c.m_Done) continue;
                    m_Wait = Wait.Routine;
                    m_WaitOn = c;
                    c.m_Waiters.Add(this);
                }
                else if (y is AsyncOperation)
                {
                    m_Wait = Wait.Operation;
                    m_WaitOn = y;
                }
                else if (y is CustomYieldInstruction)
                {
                    if (!((CustomYieldInstruction)y).keepWaiting) continue;
                    m_Wait = Wait.Custom;
                    m_WaitOn = y;
                }
                else if (y is IEnumerator)
                {
                    Coroutine c = Engine.StartCoroutine(m_Owner, (IEnumerator)y, null);
                    if (c == null || c.m_Done) continue;
                    m_Wait = Wait.Routine;
                    m_WaitOn = c;
                    c.m_Waiters.Add(this);
                }
                else
                {
                    m_Wait = Wait.NextFrame;
                }
                return;
            }
        }
    }
}
