/*
 * For the main-role actor, sets the global time scale to slowDown for haltTime real seconds.
 * Update must run each frame to restore the time scale to 1.
 */
using System;
using UnityEngine;
using Nirvana;

[Serializable]
public class ActorHaltTrigger : ActorEventTrigger
{
    [SerializeField]
    private float haltTime;
    [SerializeField]
    private float slowDown;

    private float leftTime = -1;
    private bool isMainRole;

    public void SetMainRole(bool isMainRole)
    {
        this.isMainRole = isMainRole;
    }

    public override void Update()
    {
        if (leftTime > 0)
        {
            // Unscaled time keeps the countdown itself from being slowed; -1 marks that no halt is
            // active.
            leftTime -= Time.unscaledDeltaTime;
            if (leftTime <= 0)
            {
                Time.timeScale = 1;
                leftTime = -1;
            }
        }
    }

    protected override void OnEventTriggered(AnimatorStateInfo stateInfo)
    {
        if (isMainRole)
        {
            if (haltTime > 0)
            {
                leftTime = haltTime;
                Time.timeScale = slowDown;
            }
        }
    }
}
