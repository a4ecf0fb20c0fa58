/*
 * Reacts to a footstep event by casting a ray down from the foot onto walkable ground. On a hit it
 * can add a footprint aligned to the actor's facing, spawn a pooled dust effect, or both. Nothing
 * is cast unless there is a foot node and at least one of the two outputs.
 */
using System;
using Nirvana;
using UnityEngine;

[Serializable]
public class ActorFootstepTrigger : ActorEventTrigger
{
    [SerializeField, Tooltip("The foot node.")]
    private Transform footNode;
    [SerializeField, Tooltip("The footprint config.")]
    private Footprint footprint;
    [SerializeField, Tooltip("The footstep dust.")]
    private EffectControl footsetpDust;

    protected override void OnEventTriggered(AnimatorStateInfo stateInfo)
    {
        if (footNode != null)
        {
            if (footprint != null || footsetpDust != null)
            {
                // The ray starts 0.1 above the foot, so a foot resting on or slightly sunk into
                // the ground still hits it.
                var offset = new Vector3(0f, 0.1f, 0);
                var ray = new Ray(footNode.position + offset, Vector3.down);
                if (Physics.Raycast(ray, out var hit, float.PositiveInfinity, 1 << GameLayers.Walkable))
                {
                    if (footprint != null)
                    {
                        FootprintManager.Instance.AddFootprint(hit.point, Animator.transform.forward,
                                                               Animator.transform.right, footprint);
                    }
                    if (footsetpDust != null)
                    {
                        var dust = GameObjectPool.Instance.Spawn(footsetpDust);
                        var rot = footNode.rotation.eulerAngles;
                        // The dust is lifted by the same 0.1 above the hit point and keeps only
                        // the foot's pitch and yaw, with roll dropped.
                        hit.point += offset;
                        dust.transform.SetPositionAndRotation(hit.point, Quaternion.Euler(rot.x, rot.y, 0));
                        // The handler returns the dust to the pool once it finishes.
                        dust.FinishEvent += () =>
                        {
                            GameObjectPool.Instance.Free(dust.gameObject);
                        };
                        dust.Reset();
                        dust.Play();
                    }
                }
            }
        }
    }

    public void SetDust(EffectControl effect)
    {
        footsetpDust = effect;
    }
}
