// Stand-in for Unity's built-in components and assets; it renders, animates and sounds nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Camera : Behaviour
{
    public static Camera main => GameObject.Active<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");
}

public class Renderer : Component
{
    public Material[] sharedMaterials = new Material[0];

    public Material sharedMaterial { get => sharedMaterials.FirstOrDefault(); set => sharedMaterials = new[] { value }; }

    /// <summary>
    /// Returns the shared array itself; Unity's materials getter gives a new array of copies owned
    /// by this renderer.
    /// </summary>
    public Material[] materials { get => sharedMaterials; set => sharedMaterials = value; }
}

public class MeshRenderer : Renderer
{
}

public class Material : Object
{
}

public class Sprite : Object
{
}

public class AudioClip : Object
{
}

public class AudioSource : Behaviour
{
    public AudioClip clip;

    public bool isPlaying { get; private set; }

    // Nothing is heard; the log line is where the sound would be.
    public void Play()
    {
        isPlaying = clip != null;
        Debug.Log("(sound " + clip + ")");
    }
}

public class AnimationCurve
{
    private float timeStart, valueStart, timeEnd, valueEnd;

    public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
        new AnimationCurve { timeStart = timeStart, valueStart = valueStart, timeEnd = timeEnd, valueEnd = valueEnd };

    public float Evaluate(float time) => Mathf.Lerp(valueStart, valueEnd, (time - timeStart) / (timeEnd - timeStart));
}

public struct Ray
{
    public Vector3 origin, direction;

    public Ray(Vector3 origin, Vector3 direction)
    {
        this.origin = origin;
        this.direction = direction.normalized;
    }
}

public struct RaycastHit
{
    public Vector3 point;
    public float distance;
}

public class BoxCollider : Component
{
    public Vector3 center;
    public Vector3 size = Vector3.one;

    // Slab test against the axis-aligned box; a ray starting inside hits at distance 0.
    internal bool Raycast(Ray ray, out float distance)
    {
        // Only position and center place the box; Unity's BoxCollider also turns and scales with
        // its transform.
        Vector3 min = transform.position + center - size / 2, max = min + size;
        float near = 0, far = float.PositiveInfinity;
        for (int i = 0; i < 3; i++)
        {
            float o = ray.origin[i], d = ray.direction[i];
            if (d == 0)
            {
                if (o < min[i] || o > max[i]) far = -1;
                continue;
            }
            float t1 = (min[i] - o) / d, t2 = (max[i] - o) / d;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
        }
        distance = near;
        return near <= far;
    }
}

public static class Physics
{
    private static List<RaycastHit> Cast(Ray ray, float maxDistance, int layerMask)
    {
        var hits = new List<RaycastHit>();
        foreach (var collider in GameObject.Active<BoxCollider>())
        {
            if ((layerMask & 1 << collider.gameObject.layer) != 0 && collider.Raycast(ray, out float distance) && distance <= maxDistance)
                hits.Add(new RaycastHit { point = ray.origin + ray.direction * distance, distance = distance });
        }
        return hits;
    }

    /// <summary>
    /// Unity's Physics.Raycast does not detect a collider that contains the ray's origin; here such
    /// a box is hit at distance 0.
    /// </summary>
    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
    {
        var hits = Cast(ray, maxDistance, layerMask);
        hitInfo = hits.OrderBy(h => h.distance).FirstOrDefault();
        return hits.Count > 0;
    }

    public static int RaycastNonAlloc(Ray ray, RaycastHit[] results, float maxDistance, int layerMask)
    {
        var hits = Cast(ray, maxDistance, layerMask);
        int count = Math.Min(hits.Count, results.Length);
        hits.CopyTo(0, results, 0, count);
        return count;
    }
}

public class AnimationClip : Object
{
    public float length;
}

public class RuntimeAnimatorController : Object
{
    // Each clip is one state, named as the clip; the first is the default state.
    public AnimationClip[] animationClips;
}

public readonly record struct AnimatorStateInfo(string name, float length, float speedMultiplier, float normalizedTime)
{
    public bool IsName(string stateName) => name == stateName;
}

public class AnimationEvent
{
    public string stringParameter;
    public AnimatorStateInfo animatorStateInfo;
}

public class Animator : Behaviour
{
    public RuntimeAnimatorController runtimeAnimatorController;
    public float recorderStartTime, playbackTime;
    private readonly List<float> frames = new List<float>();
    private AnimationClip state;
    private float stateTime;
    private bool recording, playback;

    public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
    {
        var clip = state ?? runtimeAnimatorController.animationClips[0];
        return new AnimatorStateInfo(clip.name, clip.length, 1, stateTime / clip.length);
    }

    public void Play(string stateName, int layer)
    {
        // First throws if no clip has the name, and layer is ignored; Unity logs a warning for an
        // unknown state instead.
        state = runtimeAnimatorController.animationClips.First(c => c.name == stateName);
        stateTime = 0;
    }

    // In playback the state is put at the recorded frame nearest to playbackTime.
    public void Update(float deltaTime)
    {
        stateTime = playback ? frames.MinBy(f => Math.Abs(f - playbackTime)) : stateTime + deltaTime;
        if (recording) frames.Add(stateTime);
    }

    public void Rebind()
    {
        state = null;
        stateTime = 0;
    }

    /// <summary>
    /// frameCount is ignored; in Unity it caps the number of frames recorded.
    /// </summary>
    public void StartRecording(int frameCount)
    {
        frames.Clear();
        recording = true;
    }

    public void StopRecording() => recording = false;

    public void StartPlayback() => playback = true;

    public void StopPlayback() => playback = false;
}
