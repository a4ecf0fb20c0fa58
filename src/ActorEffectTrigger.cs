/*
 * Plays an effect when the watched animator event fires. It uses either a directly referenced
 * prefab spawned synchronously from GameObjectPool, or an asset ID spawned asynchronously in a
 * coroutine. Both paths place the effect the same way: at the Target, at a grounded fallback
 * point, or at the reference node. They can attach it or copy its world pose, and then apply
 * scale, offset and the animator's speed multiplier. Live effects are tracked in a linked list
 * until their FinishEvent unlinks them and frees them to the pool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Nirvana;
using UnityEngine;

[Serializable]
public class ActorEffectTrigger : ActorEventTrigger
{
    [SerializeField, Tooltip("The effect prefab")]
    private EffectControl effectPrefab;
    [SerializeField, Tooltip("The effect asset"), AssetType(typeof(EffectControl))]
    private AssetID effectAsset;
    [SerializeField, Tooltip("Whether to play at target.")]
    private bool playAtTarget;
    [SerializeField, Tooltip("The reference node for the effect to play.")]
    private Transform referenceNode;
    [SerializeField, Tooltip("Whether attach to the reference node.")]
    private bool isAttach;
    [SerializeField]
    private Vector3 offset = Vector3.zero;
    [SerializeField]
    private Vector3 scale = Vector3.one;
    public bool isActive = true;

    /// <summary>
    /// Shared by every instance as the non-allocating raycast buffer for FixToGround, so at most
    /// eight hits are read per ray.
    /// </summary>
    private static readonly RaycastHit[] hits = new RaycastHit[8];
    private static Logger logger = LogSystem.GetLogger("ActorEffectTrigger");

    /// <summary>
    /// Effects spawned by this trigger that have not yet raised FinishEvent; DestroyEffect walks
    /// this list to stop them.
    /// </summary>
    private LinkedList<EffectControl> effects = new LinkedList<EffectControl>();

    public Transform Target
    {
        get;
        set;
    }

    /// <summary>
    /// Fallback point used when playAtTarget is set but Target is null; FixToGround drops it onto
    /// the highest walkable surface under it.
    /// </summary>
    public Vector3 TargetPos = Vector3.zero;

    protected override void OnEventTriggered(AnimatorStateInfo stateInfo)
    {
        if (!isActive)
        {
            return;
        }
        
        // A direct prefab reference takes priority; the asset ID is used only when no prefab is
        // set.
        if (effectPrefab != null)
        {
            PlayEffect(stateInfo);
        }
        else if (!effectAsset.IsEmpty)
        {
            Scheduler.RunCoroutine(PlayEffectAsset(stateInfo));
        }
    }

    private void PlayEffect(AnimatorStateInfo stateInfo)
    {
        if (effectPrefab == null)
        {
            logger.LogWarning("Missing effect trigger's prefab.");
            return;
        }

        // Without an explicit reference node the animator's own transform supplies the pose.
        Transform reference = referenceNode != null ? referenceNode : Animator.transform;
        EffectControl effect;
        // With no Target the effect stands at the grounded TargetPos but takes the reference
        // rotation; with a Target it either becomes a child of it or copies its world pose.
        if (playAtTarget)
        {
            if (Target == null)
            {
                effect = GameObjectPool.Instance.Spawn(effectPrefab, null);
                effect.transform.SetPositionAndRotation(FixToGround(TargetPos), reference.rotation);
            }
            else if (isAttach)
            {
                effect = GameObjectPool.Instance.Spawn(effectPrefab, Target);
                effect.transform.localPosition = Vector3.zero;
                effect.transform.localRotation = Quaternion.identity;
            }
            else
            {
                effect = GameObjectPool.Instance.Spawn(effectPrefab);
                effect.transform.SetPositionAndRotation(Target.position, Target.rotation);
            }
        }
        else
        {
            if (isAttach)
            {
                effect = GameObjectPool.Instance.Spawn(effectPrefab, reference);
                effect.transform.localPosition = Vector3.zero;
                effect.transform.localRotation = Quaternion.identity;
            }
            else
            {
                effect = GameObjectPool.Instance.Spawn(effectPrefab);
                effect.transform.SetPositionAndRotation(reference.position, reference.rotation);
            }
        }

        // Scale follows the actor's scale read from its x axis, e.g. scale (1,1,1) on an actor
        // scaled 2 gives (2,2,2). The offset is then added in the effect's own rotated frame.
        effect.transform.localScale = scale * Animator.transform.localScale.x;
        effect.transform.position += effect.transform.rotation * offset;
        effect.Reset();
        effect.PlaybackSpeed = stateInfo.speedMultiplier;
        // The node is kept so the finish handler can unlink this exact entry in constant time
        // before the object goes back to the pool.
        var node = effects.AddLast(effect);
        effect.FinishEvent += () =>
        {
            effects.Remove(node);
            GameObjectPool.Instance.Free(effect.gameObject);
        };
        effect.Play();
    }

    private IEnumerator PlayEffectAsset(AnimatorStateInfo stateInfo)
    {
        if (effectAsset.IsEmpty)
        {
            logger.LogWarning("Missing effect trigger's prefab.");
            yield break;
        }

        Transform reference = referenceNode != null ? referenceNode : Animator.transform;
        if (reference == null)
        {
            yield break;
        }

        // Yielding on the wait object suspends the coroutine until the pooled spawn completes or
        // reports an error.
        WaitSpawnGameObject wait = GameObjectPool.Instance.SpawnAsset(effectAsset);
        yield return wait;

        if (wait.Error != null)
        {
            logger.LogWarning("Load prefab {0} failed: {1}.", effectAsset, wait.Error);
            yield break;
        }
		
        GameObject instance = wait.Instance;
        // Unlike the prefab path, the loaded object has to be checked for an EffectControl; the
        // coroutine stops with a warning if it has none.
        var effect = instance.GetComponent<EffectControl>();
        if (effect == null)
        {
            logger.LogWarning("The prefab {0} does not has EffectControl.", effectAsset);
            yield break;
        }
        if (playAtTarget)
        {
            if (Target == null)
            {
                effect.transform.SetPositionAndRotation(FixToGround(TargetPos), reference.rotation);
            }
            else if (isAttach)
            {
                // This path spawns without a parent, so attaching is done by reparenting before
                // the local pose is zeroed.
                effect.transform.SetParent(Target);
                effect.transform.localPosition = Vector3.zero;
                effect.transform.localRotation = Quaternion.identity;    
            }
            else
            {
                effect.transform.SetPositionAndRotation(Target.position, Target.rotation);
            }
        }
        else
        {
            if (isAttach)
            {
                effect.transform.SetParent(reference);
                effect.transform.localPosition = Vector3.zero;
                effect.transform.localRotation = Quaternion.identity;    
            }
            else
            {
                effect.transform.SetPositionAndRotation(reference.position, reference.rotation);
            }
        }

        effect.transform.localScale = scale * Animator.transform.localScale.x;
        effect.transform.position += instance.transform.rotation * offset;
        effect.Reset();
        effect.PlaybackSpeed = stateInfo.speedMultiplier;
        var node = effects.AddLast(effect);
        effect.FinishEvent += () =>
        {
            effects.Remove(node);
            GameObjectPool.Instance.Free(instance);
        };
        effect.Play();
    }

    public void DestroyEffect()
    {
        foreach (var effect in effects)
        {
            effect.Stop();
        }
    }

    private Vector3 FixToGround(Vector3 position)
    {
        // The ray starts 10000 units above the point and casts down against the Walkable layer
        // only, so ground higher than the point is found too.
        var ray = new Ray(position + 10000 * Vector3.up, Vector3.down);
        int count = Physics.RaycastNonAlloc(ray, hits, float.PositiveInfinity, 1 << GameLayers.Walkable);
        // The highest hit wins, e.g. hits at y=0 and y=3 place the point at y=3; with no hit the
        // position comes back unchanged.
        if (count > 0 && count <= hits.Length)
        {
            float height = float.NegativeInfinity;
            for (int i = 0; i < count; ++i)
            {
                var hit = hits[i];
                if (height < hit.point.y)
                {
                    height = hit.point.y;
                }
            }
            
            return new Vector3(position.x, height, position.z);
        }

        return position;
    }

    /// <summary>
    /// Preloads through PrefabPool only when no prefab is referenced, since then the asset ID
    /// drives playback.
    /// </summary>
    public void WarmUp()
    {
        if (effectPrefab == null)
        {
            PrefabPool.Instance.Load(effectAsset);
        }
    }
}
