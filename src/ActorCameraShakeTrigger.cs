/*
 * Shakes the main camera when the watched animator event fires, but only for an actor flagged as
 * the main role through SetMainRole. The camera comes from Camera.main and is cached, and each
 * shake gets or adds a CameraShake component on it.
 */
using System;
using Nirvana;
using UnityEngine;

[Serializable]
public class ActorCameraShakeTrigger : ActorEventTrigger
{
    [SerializeField, Tooltip("The camera shake duration.")]
    private float duration = 0.25f;
    [SerializeField, Tooltip("The camera shake intensity.")]
    private Vector3 intensity = new Vector3(0, 0.25f, 0.25f);
    [SerializeField, Tooltip("The damper for this shake.")]
    private AnimationCurve damper = AnimationCurve.Linear(0, 1, 1, 0);

    private bool isMainRole;

    private Camera mainCamera;

    public void SetMainRole(bool isMainRole)
    {
        this.isMainRole = isMainRole;
    }

    protected override void OnEventTriggered(AnimatorStateInfo stateInfo)
    {
        if (!isMainRole)
        {
            return;
        }

        // The lookup is retried on every event until it finds a camera, so a scene that gains a
        // main camera later still shakes.
        if (mainCamera == null)
        {
            mainCamera = Camera.main;
        }

        if (mainCamera == null)
        {
            return;
        }

        var shake = mainCamera.GetOrAddComponent<CameraShake>();

        shake.Shake(duration, intensity, damper);
    }
}
