/*
 * Base for triggers that react to a named animator event. Init subscribes to the event on a
 * dispatcher or the animator and keeps the handle until Destroy disposes it. Matching events call
 * OnEventTriggered at once or after a delay.
 */
using System;
using System.Collections;
using Nirvana;
using UnityEngine;

[Serializable]
public abstract class ActorEventTrigger
{
    [SerializeField]
    private string eventName;
    [SerializeField]
    private string eventParam;   
    [SerializeField]
    private float delay;

    private SignalHandle eventHandle;

    protected Animator Animator { get; private set; }

    public void Init(Animator animator, AnimatorEventDispatcher dispatcher)
    {
        Animator = animator;

        if (dispatcher != null)
        {
            // A dispatcher, when given, is listened to instead of the animator itself.
            eventHandle = dispatcher.ListenEvent(eventName, OnAnimatorEvent);
        }
        else
        {
            eventHandle = animator.ListenEvent(eventName, OnAnimatorEvent);
        }
    }

    private void OnAnimatorEvent(string param, AnimatorStateInfo stateInfo)
    {
        // An empty eventParam accepts any parameter; otherwise the parameter must match exactly. A
        // positive delay defers the call through a WaitForSeconds coroutine.
        if (string.IsNullOrEmpty(eventParam) || param == eventParam)
        {
            if (delay <= 0)
            {
                OnEventTriggered(stateInfo);
            }
            else
            {
                Scheduler.RunCoroutine(DelayTrigger(stateInfo));
            }
        }
    }

    protected abstract void OnEventTriggered(AnimatorStateInfo stateInfo);

    public void Destroy()
    {
        eventHandle.Dispose();
    }

    public virtual void Update()
    {
    }

    private IEnumerator DelayTrigger(AnimatorStateInfo stateInfo)
    {
        yield return new WaitForSeconds(delay);
        OnEventTriggered(stateInfo);
    }

    public string EventName
    {
        get { return eventName; }
        set { eventName = value; }
    }

    public string EventParam
    {
        get { return eventParam; }
        set { eventParam = value; }
    }
}
