// Stand-in for Unity's UnityEngine.Events: listener lists that a widget invokes.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events;

public delegate void UnityAction();

public delegate void UnityAction<T0>(T0 arg0);

/// <summary>
/// Holds only listeners added in code; Unity's events also call persistent listeners set in the
/// Inspector.
/// </summary>
public abstract class UnityEventBase
{
    protected readonly List<Delegate> calls = new List<Delegate>();

    protected void Remove(Delegate call) => calls.RemoveAll(c => c.Equals(call));

    public void RemoveAllListeners() => calls.Clear();
}

public class UnityEvent : UnityEventBase
{
    public void AddListener(UnityAction call) => calls.Add(call);

    public void RemoveListener(UnityAction call) => Remove(call);

    public void Invoke()
    {
        foreach (UnityAction call in calls.ToArray()) call();
    }
}

public class UnityEvent<T0> : UnityEventBase
{
    public void AddListener(UnityAction<T0> call) => calls.Add(call);

    public void RemoveListener(UnityAction<T0> call) => Remove(call);

    public void Invoke(T0 arg0)
    {
        foreach (UnityAction<T0> call in calls.ToArray()) call(arg0);
    }
}
