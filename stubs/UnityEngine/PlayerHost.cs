// Stand-in for the Unity player itself, the one class not in Unity's API: it boots the scripts, runs
// frames, holds the resources and fills serialized fields, as the engine does for a scene or prefab.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class PlayerHost
{
    private const BindingFlags AnyMember = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
    private static readonly List<Coroutine> coroutines = new List<Coroutine>();
    private static bool booted;
    internal static int frameCount;

    public static void Boot()
    {
        if (booted) return;
        booted = true;
        Assembly.Load("Assembly-CSharp");
        var methods = AppDomain.CurrentDomain.GetAssemblies()
            .Where(a => a.GetReferencedAssemblies().Any(r => r.Name == "UnityEngine"))
            .SelectMany(a => a.GetTypes()).SelectMany(t => t.GetMethods(AnyMember | BindingFlags.Static));
        foreach (var method in methods.Where(m => m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute)))) method.Invoke(null, null);
    }

    public static void Frame(float seconds)
    {
        frameCount++;
        Time.unscaledDeltaTime = seconds;
        Time.deltaTime = seconds * Time.timeScale;
        Time.time += Time.deltaTime;
        foreach (var behaviour in GameObject.Active<MonoBehaviour>().ToArray())
        {
            if (!behaviour || !behaviour.isActiveAndEnabled) continue;
            if (!behaviour.started)
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            if (behaviour && behaviour.isActiveAndEnabled) behaviour.Send("Update");
        }
        foreach (var coroutine in coroutines.ToArray())
        {
            if (!coroutine.owner || !coroutine.owner.gameObject.activeInHierarchy || !coroutine.Step()) coroutines.Remove(coroutine);
        }
    }

    internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine)
    {
        var coroutine = new Coroutine(owner, routine);
        if (coroutine.Step()) coroutines.Add(coroutine);
        return coroutine;
    }

    public static void AddResource(string path, Object asset) => Resources.assets[path] = asset;

    public static void SetField(object target, string name, object value)
    {
        FieldInfo field = null;
        for (var type = target.GetType(); field == null; type = type.BaseType) field = type.GetField(name, AnyMember | BindingFlags.Instance);
        field.SetValue(target, value);
    }
}
