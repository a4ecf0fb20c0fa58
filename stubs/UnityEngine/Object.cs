// Stand-in for Unity's object model: objects, game objects, components, transforms and their lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;

    public virtual string name { get; set; }

    private static bool IsNull(Object o) => (object)o == null || o.destroyed;

    public static bool operator ==(Object a, Object b) => (object)a == null || (object)b == null ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);

    public static bool operator !=(Object a, Object b) => !(a == b);

    public static implicit operator bool(Object o) => !IsNull(o);

    public override string ToString() => name;

    public static T FindObjectOfType<T>() where T : Object => GameObject.Active<T>().FirstOrDefault();

    /// <summary>
    /// Fields are copied shallowly, so references into the original's hierarchy still lead to the
    /// original objects; Unity points them at the matching copies.
    /// </summary>
    public static T Instantiate<T>(T original) where T : Object
    {
        var component = original as Component;
        var source = component != null ? component.gameObject : original as GameObject;
        var copy = Clone(source, null);
        copy.name = source.name + "(Clone)";
        if (copy.activeSelf) copy.Activate(true);
        return (T)(component != null ? copy.components[source.components.IndexOf(component)] : (object)copy);
    }

    private static GameObject Clone(GameObject original, Transform parent)
    {
        var copy = (GameObject)original.MemberwiseClone();
        copy.components = new List<Component>();
        foreach (var component in original.components)
        {
            var clone = (Component)component.MemberwiseClone();
            clone.gameObject = copy;
            if (clone is MonoBehaviour behaviour) behaviour.awoken = behaviour.started = false;
            copy.components.Add(clone);
        }
        copy.transform = (Transform)copy.components[0];
        copy.transform.children = new List<Transform>();
        copy.transform.parentTransform = parent;
        parent?.children.Add(copy.transform);
        GameObject.all.Add(copy);
        foreach (var child in original.transform.children) Clone(child.gameObject, copy.transform);
        return copy;
    }

    /// <summary>
    /// Takes effect at once here; Unity's Destroy waits until the end of the current frame.
    /// </summary>
    public static void Destroy(Object obj)
    {
        if (!obj) return;
        if (obj is Component component)
        {
            if (component.gameObject.activeInHierarchy) component.Activated(false);
            component.Destroyed();
            component.gameObject.components.Remove(component);
            return;
        }
        var gameObject = (GameObject)obj;
        foreach (var child in gameObject.transform.children.ToArray()) Destroy(child.gameObject);
        foreach (var c in gameObject.components.ToArray()) Destroy(c);
        gameObject.transform.parentTransform?.children.Remove(gameObject.transform);
        gameObject.destroyed = true;
        GameObject.all.Remove(gameObject);
    }

    public static void DestroyImmediate(Object obj) => Destroy(obj);
}

public sealed class GameObject : Object
{
    internal static readonly List<GameObject> all = new List<GameObject>();
    internal List<Component> components = new List<Component>();
    public int layer;
    public string tag = "Untagged";

    public GameObject(string name = "GameObject", params Type[] components)
    {
        this.name = name;
        transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
        transform.gameObject = this;
        this.components.Add(transform);
        all.Add(this);
        foreach (var type in components.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(type);
    }

    public Transform transform { get; internal set; }

    public bool activeSelf { get; private set; } = true;

    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    internal static IEnumerable<T> Active<T>() => all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>();

    public void SetActive(bool value)
    {
        bool was = activeInHierarchy;
        activeSelf = value;
        if (was != activeInHierarchy) Activate(value);
    }

    internal void Activate(bool on)
    {
        foreach (var component in components.ToArray()) component.Activated(on);
        foreach (var child in transform.children.ToArray()) if (child.gameObject.activeSelf) child.gameObject.Activate(on);
    }

    public Component AddComponent(Type type)
    {
        var component = (Component)Activator.CreateInstance(type);
        component.gameObject = this;
        components.Add(component);
        if (activeInHierarchy) component.Activated(true);
        return component;
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }

    public Transform transform => gameObject.transform;

    public override string name { get => gameObject.name; set => gameObject.name = value; }

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    internal virtual void Activated(bool on)
    {
    }

    internal virtual void Destroyed() => destroyed = true;
}

public class Behaviour : Component
{
    private bool enabledSelf = true;

    public bool enabled
    {
        get => enabledSelf;
        set
        {
            if (enabledSelf == value) return;
            enabledSelf = value;
            if (gameObject.activeInHierarchy) Toggled(value);
        }
    }

    public bool isActiveAndEnabled => enabledSelf && gameObject.activeInHierarchy;

    internal virtual void Toggled(bool on)
    {
    }
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken, started;

    internal void Send(string message) => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);

    internal override void Toggled(bool on) => Send(on ? "OnEnable" : "OnDisable");

    internal override void Activated(bool on)
    {
        if (on && !awoken)
        {
            awoken = true;
            Send("Awake");
        }
        if (enabled && !destroyed) Toggled(on);
    }

    internal override void Destroyed()
    {
        if (awoken) Send("OnDestroy");
        base.Destroyed();
    }

    /// <summary>
    /// Starts even on an inactive object here; Unity refuses with an error.
    /// </summary>
    public Coroutine StartCoroutine(IEnumerator routine) => PlayerHost.Run(this, routine);
}

public class Transform : Component
{
    internal Transform parentTransform;
    internal List<Transform> children = new List<Transform>();
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;

    public Transform parent { get => parentTransform; set => SetParent(value); }

    public Vector3 position
    {
        // Parent scale is not applied here; Unity's position also scales localPosition by the
        // parents' scale.
        get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
        set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
    }

    public Quaternion rotation
    {
        get => parent == null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
    }

    /// <summary>
    /// Multiplies local scales down the chain and ignores rotation, unlike Unity, whose lossyScale
    /// accounts for rotated parents.
    /// </summary>
    public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

    public Vector3 forward => rotation * Vector3.forward;

    public Vector3 right => rotation * Vector3.right;

    public Transform GetChild(int index) => children[index];

    public void SetParent(Transform parent, bool worldPositionStays = true)
    {
        Vector3 worldPosition = position, worldScale = lossyScale;
        Quaternion worldRotation = rotation;
        parentTransform?.children.Remove(this);
        parentTransform = parent;
        parent?.children.Add(this);
        if (!worldPositionStays) return;
        SetPositionAndRotation(worldPosition, worldRotation);
        Vector3 parentScale = parent == null ? Vector3.one : parent.lossyScale;
        localScale = new Vector3(worldScale.x / parentScale.x, worldScale.y / parentScale.y, worldScale.z / parentScale.z);
    }

    public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
    {
        this.position = position;
        this.rotation = rotation;
    }
}

public class RectTransform : Transform
{
    public Vector3 anchoredPosition3D;
    public Vector2 offsetMin, offsetMax, anchorMin, anchorMax;
}
