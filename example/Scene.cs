// The engine's part that the example and the tests share: frames, serialized fields, prefabs,
// an actor's animation events and the console's output.
using System;
using System.IO;
using System.Reflection;
using Nirvana;
using UnityEngine;

public static class Scene
{
    /// <summary>
    /// Each frame advances the host by 0.1 s; a trigger passed in gets its Update called by hand
    /// after every frame.
    /// </summary>
    public static void Frames(int count, ActorEventTrigger trigger = null)
    {
        for (int i = 0; i < count; i++)
        {
            PlayerHost.Frame(0.1f);
            trigger?.Update();
        }
    }

    public static T Set<T>(T target, params object[] fields)
    {
        // Fields come as name/value pairs; with an odd count the last name has no value and
        // fields[i + 1] throws IndexOutOfRangeException.
        for (int i = 0; i < fields.Length; i += 2) PlayerHost.SetField(target, (string)fields[i], fields[i + 1]);
        return target;
    }

    // One element of a private nested serialized type, as an array of one.
    public static Array One(Type owner, string type, params object[] fields)
    {
        // BindingFlags.NonPublic finds only a non-public nested type; for a public one
        // GetNestedType gives null and CreateInstance throws.
        var items = Array.CreateInstance(owner.GetNestedType(type, BindingFlags.NonPublic), 1);
        items.SetValue(Set(Activator.CreateInstance(items.GetType().GetElementType()), fields), 0);
        return items;
    }

    public static string Capture(Action act)
    {
        var output = Console.Out;
        var writer = new StringWriter();
        Console.SetOut(writer);
        act();
        Console.SetOut(output);
        // Newlines become spaces so the captured text fits on one printed line.
        return writer.ToString().Replace(Environment.NewLine, " ");
    }

    public static T Prefab<T>() where T : Component
    {
        var prefab = new GameObject(typeof(T).Name, typeof(T));
        // Kept inactive, so FindObjectOfType passes over the template and finds only instances
        // spawned from it.
        prefab.SetActive(false);
        return prefab.GetComponent<T>();
    }

    public static Animator Actor(params ActorEventTrigger[] triggers)
    {
        var animator = new GameObject("Actor").AddComponent<Animator>();
        // One 2 s clip named "Attack", which is the default state.
        animator.runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { new AnimationClip { name = "Attack", length = 2 } } };
        foreach (var trigger in triggers) trigger.Init(animator, null);
        return animator;
    }

    /// <summary>
    /// The dispatcher exists only once ComponentExtensions.ListenEvent has added it; without it
    /// GetComponent gives null and this call throws. The state info gives Attack, 2 s long, speed
    /// 1.5, half played.
    /// </summary>
    public static void Send(Component target, string parameter) => target.GetComponent<AnimatorEventDispatcher>().OnAnimatorEvent(
        new AnimationEvent { stringParameter = parameter, animatorStateInfo = new AnimatorStateInfo("Attack", 2, 1.5f, 0.5f) });
}
