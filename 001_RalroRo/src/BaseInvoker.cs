using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs named, delayed actions on the handler's coroutines: one coroutine at a time waits for the
/// earliest entry. The base clock is unscaled time; ScaledInvoker swaps in scaled time.
/// </summary>
public class BaseInvoker
{
    private class InvokeEntry
    {
        public Action Action;
        public float Time;
        public string Name;
    }

    private CoroutineHandler handler;

    /// <summary>
    /// Ordered by due time; entries with the same time keep the order they were added in.
    /// </summary>
    private List<InvokeEntry> entries = new List<InvokeEntry>();

    private InvokeEntry waitingFor;
    private Coroutine running;
    private int scheduleCount;

    public BaseInvoker(CoroutineHandler handler)
    {
        this.handler = handler;
    }

    protected virtual float currentTime
    {
        get { return Time.unscaledTime; }
    }

    protected virtual IEnumerator InvokeEnumerator(float delay)
    {
        float t = 0;
        while (t < delay)
        {
            t += Time.unscaledDeltaTime;
            yield return null;
        }
        InvokeFinished();
    }

    public void Add(Action action, float delay, string name)
    {
        InvokeEntry entry = new InvokeEntry();
        entry.Action = action;
        entry.Time = currentTime + delay;
        entry.Name = name;

        int index = entries.Count;
        while (index > 0 && entries[index - 1].Time > entry.Time)
        {
            index--;
        }
        entries.Insert(index, entry);

        // Only a new earliest entry changes what the running wait is waiting for.
        if (index == 0)
        {
            Schedule();
        }
    }

    public void CancelMethod(string name)
    {
        if (entries.RemoveAll(e => e.Name == name) > 0 && !entries.Contains(waitingFor))
        {
            Schedule();
        }
    }

    /// <summary>
    /// Restarts the wait for the earliest entry from the current clock.
    /// </summary>
    public void Refresh()
    {
        Schedule();
    }

    /// <summary>
    /// Called by the wait when it ends: runs the entry it waited for and every other entry that is
    /// due, after the wait for the next entry has been started.
    /// </summary>
    protected void InvokeFinished()
    {
        running = null;

        float now = currentTime;
        List<InvokeEntry> due = new List<InvokeEntry>();
        for (int i = 0; i < entries.Count; i++)
        {
            if (entries[i] == waitingFor || entries[i].Time <= now)
            {
                due.Add(entries[i]);
            }
        }
        for (int i = 0; i < due.Count; i++)
        {
            entries.Remove(due[i]);
        }

        Schedule();

        for (int i = 0; i < due.Count; i++)
        {
            due[i].Action();
        }
    }

    private void Schedule()
    {
        int id = ++scheduleCount;

        if (running != null)
        {
            handler.StopCoroutine(running);
            running = null;
        }

        waitingFor = entries.Count > 0 ? entries[0] : null;
        if (waitingFor == null)
        {
            return;
        }

        Coroutine coroutine = handler.StartCoroutine(InvokeEnumerator(Mathf.Max(0f, waitingFor.Time - currentTime)));

        // A wait of zero may already have finished and scheduled the next one.
        if (id == scheduleCount)
        {
            running = coroutine;
        }
    }
}
