// Stand-in for Unity's runtime services: time, logging, coroutines, resources and script attributes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public static class Time
{
    public static float time { get; internal set; }

    public static float deltaTime { get; internal set; }

    public static float unscaledDeltaTime { get; internal set; }

    public static float timeScale { get; set; } = 1;
}

/// <summary>
/// Puts the level into the text; Unity keeps it as a separate log type.
/// </summary>
public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);

    public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);

    public static void LogError(object message) => Console.WriteLine("Error: " + message);
}

public sealed class Coroutine
{
    internal readonly MonoBehaviour owner;
    private readonly IEnumerator routine;
    private object waiting;
    private float until;

    internal Coroutine(MonoBehaviour owner, IEnumerator routine)
    {
        this.owner = owner;
        this.routine = routine;
    }

    // Resumes the routine unless what it yielded still waits; false once it has ended.
    internal bool Step()
    {
        // A yielded Coroutine or IEnumerator isn't awaited here; Unity waits for it to finish.
        if (waiting is WaitForSeconds ? Time.time < until : waiting is CustomYieldInstruction instruction ? instruction.keepWaiting : waiting is AsyncOperation operation && !operation.isDone) return true;
        if (!routine.MoveNext()) return false;
        waiting = routine.Current;
        if (waiting is WaitForSeconds wait) until = Time.time + wait.seconds;
        return true;
    }
}

public sealed class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public abstract class CustomYieldInstruction
{
    public abstract bool keepWaiting { get; }
}

public class AsyncOperation
{
    /// <summary>
    /// Done from the frame after creation, whatever the work; Unity's isDone follows the real
    /// operation.
    /// </summary>
    private readonly int frame = PlayerHost.frameCount;

    public bool isDone => PlayerHost.frameCount > frame;
}

public class ResourceRequest : AsyncOperation
{
    internal Object loaded;

    public Object asset => isDone ? loaded : null;
}

public static class Resources
{
    internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

    public static ResourceRequest LoadAsync(string path) => new ResourceRequest { loaded = assets.GetValueOrDefault(path) };
}

public sealed class SerializeField : Attribute
{
}

public sealed class TooltipAttribute : Attribute
{
    public TooltipAttribute(string tooltip)
    {
    }
}

public sealed class RangeAttribute : Attribute
{
    public RangeAttribute(float min, float max)
    {
    }
}

public sealed class RequireComponent : Attribute
{
    public RequireComponent(Type requiredComponent)
    {
    }
}

public sealed class ExecuteInEditMode : Attribute
{
}

public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute
{
}
