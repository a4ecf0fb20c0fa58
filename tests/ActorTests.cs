/*
 * Exercises the actor triggers that answer animator events: filtering by event name and parameter,
 * delays, slowed time and camera shake for the main role, effect placement, pooling and loading,
 * and footprints on walkable ground. All tests share one scene and one Time, so the assembly
 * attribute below turns off parallel runs, and objects a test leaves behind stay visible to the
 * others.
 */
using System.Collections.Generic;
using Nirvana;
using UnityEngine;
using Xunit;
using static Scene;
using static UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ActorTests
{
    /// <summary>
    /// Records the state's normalized time at each firing, so tests can count firings and see when
    /// one landed.
    /// </summary>
    private class Probe : ActorEventTrigger
    {
        public readonly List<float> Fired = new List<float>();

        protected override void OnEventTriggered(AnimatorStateInfo stateInfo) => Fired.Add(stateInfo.normalizedTime);
    }

    /// <summary>
    /// Walkable boxes are never destroyed, so each test that needs ground uses its own x.
    /// </summary>
    private static void Ground(float x, float y) =>
        new GameObject("Ground", typeof(BoxCollider)) { layer = GameLayers.Walkable }.transform.position = new Vector3(x, y, 0);

    [Fact]
    public void EventTriggerFiltersDelaysAndStopsWhenDestroyed()
    {
        var any = new Probe { EventName = "hit" };
        var left = new Probe { EventName = "hit", EventParam = "left" };
        var late = Set(new Probe { EventName = "hit" }, "delay", 0.25f);
        var animator = Actor(any, left, late);
        var handed = new Probe { EventName = "hit" };
        handed.Init(animator, new GameObject().AddComponent<AnimatorEventDispatcher>());
        // The event carries the parameter right: any fires as it sets no parameter, left doesn't,
        // late waits for its delay, and handed listens to another dispatcher.
        Send(animator, "hit/right");
        Frames(2);
        Assert.Equal((1, 0, 0, 0), (any.Fired.Count, left.Fired.Count, late.Fired.Count, handed.Fired.Count));
        Frames(1);
        Assert.Equal(new[] { 0.5f }, late.Fired);
        // After Destroy, any stays at one firing while left, whose parameter now matches, fires.
        any.Destroy();
        Send(animator, "hit/left");
        Assert.Equal((1, 1), (any.Fired.Count, left.Fired.Count));
    }

    [Fact]
    public void HaltSlowsTimeForTheMainRoleAndRestartsOnASecondEvent()
    {
        var halt = Set(new ActorHaltTrigger { EventName = "halt" }, "haltTime", 0.25f, "slowDown", 0.1f);
        var animator = Actor(halt);
        // Not yet the main role, so timeScale stays at 1.
        Send(animator, "halt");
        Assert.Equal(1, Time.timeScale);
        halt.SetMainRole(true);
        Send(animator, "halt");
        Frames(2, halt);
        // This event restarts the halt: two frames on, time is still slowed, and the third frame
        // restores it.
        Send(animator, "halt");
        Frames(2, halt);
        Assert.Equal(0.1f, Time.timeScale);
        Frames(1, halt);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CameraShakeMovesTheMainCameraAndPutsItBack()
    {
        var shake = new ActorCameraShakeTrigger { EventName = "shake" };
        var animator = Actor(shake);
        shake.SetMainRole(true);
        // No object is tagged MainCamera yet, so this event must not fail.
        Send(animator, "shake");
        var camera = new GameObject("Camera", typeof(Camera)) { tag = "MainCamera" };
        Send(animator, "shake");
        Frames(1);
        var offset = camera.transform.localPosition;
        // The shake moves only y, by at most 0.25, and is undone three frames later.
        Assert.True(offset.x == 0 && offset.y != 0 && System.Math.Abs(offset.y) <= 0.25f);
        Frames(3);
        Assert.Equal(Vector3.zero.ToString(), camera.transform.localPosition.ToString());
        Destroy(camera);
    }

    [Fact]
    public void PrefabEffectIsPlacedThenPooledAndReused()
    {
        var node = new GameObject().transform;
        var trigger = Set(new ActorEffectTrigger { EventName = "fx" }, "effectPrefab", Prefab<EffectControl>(),
            "referenceNode", node, "isAttach", true, "offset", Vector3.up);
        var animator = Actor(trigger);
        animator.transform.localScale = new Vector3(2, 2, 2);
        Send(animator, "fx");
        var effect = node.GetChild(0).GetComponent<EffectControl>();
        // Attached at node, which is at the origin, the effect sits one unit up and takes the
        // actor's scale of 2.
        Assert.Equal(("(0.00, 1.00, 0.00)", 2f, 1.5f), (effect.transform.position.ToString(), effect.transform.localScale.x, effect.PlaybackSpeed));
        Frames(6);
        Assert.True(effect.gameObject.activeSelf);
        Frames(1);
        Assert.False(effect.gameObject.activeSelf || effect.transform.parent);
        Ground(100, 0);
        Ground(100, 2);
        // At a target over grounds at y 0 and 2, the same pooled object lands at y 3.5; with no
        // ground at x -100 below, it stays at the target plus the offset.
        Set(trigger, "playAtTarget", true).TargetPos = new Vector3(100, 0, 0);
        Send(animator, "fx");
        Assert.Equal("(100.00, 3.50, 0.00)", effect.transform.position.ToString());
        trigger.DestroyEffect();
        Frames(1);
        trigger.TargetPos = new Vector3(-100, 0, 0);
        Send(animator, "fx");
        Assert.Equal("(-100.00, 1.00, 0.00)", effect.transform.position.ToString());
        trigger.DestroyEffect();
        Frames(1);
        trigger.isActive = false;
        Send(animator, "fx");
        Assert.False(effect.gameObject.activeSelf);
    }

    [Fact]
    public void AssetEffectLoadsLaterOrWarnsAndWarmUpKeepsIt()
    {
        var node = new GameObject().transform;
        PlayerHost.AddResource("fx/spark", Prefab<EffectControl>().gameObject);
        PlayerHost.AddResource("fx/bare", Prefab<BoxCollider>().gameObject);
        var trigger = Set(new ActorEffectTrigger { EventName = "fx" }, "effectAsset", new AssetID("fx", "spark"), "referenceNode", node, "isAttach", true);
        var animator = Actor(trigger);
        // The warmed-up prefab is kept, so clearing the resource afterwards doesn't stop the
        // effect from spawning.
        trigger.WarmUp();
        Frames(2);
        PlayerHost.AddResource("fx/spark", null);
        Send(animator, "fx");
        Frames(1);
        Assert.Equal(1.5f, node.GetChild(0).GetComponent<EffectControl>().PlaybackSpeed);
        Set(trigger, "effectAsset", new AssetID("fx", "none"));
        // The message may come on the event or in the following frames, so both outputs are joined
        // before the check.
        Assert.Contains("Load prefab fx:none failed", Capture(() => Send(animator, "fx")) + Capture(() => Frames(3)));
        Set(trigger, "effectAsset", new AssetID("fx", "bare"));
        Assert.Contains("does not has EffectControl", Capture(() => Send(animator, "fx")) + Capture(() => Frames(3)));
    }

    [Fact]
    public void FootstepLeavesAPrintAndDustOnWalkableGroundOnly()
    {
        Frames(10);
        Ground(200, 0);
        var foot = new GameObject().transform;
        var trigger = Set(new ActorFootstepTrigger { EventName = "step" }, "footNode", foot, "footprint", Prefab<Footprint>());
        trigger.SetDust(Prefab<EffectControl>());
        var animator = Actor(trigger);
        animator.transform.rotation = Quaternion.Euler(0, 90, 0);
        foot.SetPositionAndRotation(new Vector3(200, 0.45f, 0), Quaternion.Euler(10, 90, 30));
        Send(animator, "step");
        var print = FindObjectOfType<Footprint>().transform;
        var dust = FindObjectOfType<EffectControl>().transform;
        // The print sits on the ground's top facing the actor's +x; the dust keeps the foot's x
        // and y angles and drops its z angle.
        Assert.Equal("(200.00, 0.50, 0.00) (1.00, 0.00, 0.00)", print.position + " " + print.forward);
        Assert.Equal("(200.00, 0.60, 0.00) (10.00, 90.00, 0.00)", dust.position + " " + dust.rotation.eulerAngles);
        Frames(11);
        foot.position = Vector3.zero;
        // There is no walkable ground at the origin, so no dust appears.
        Send(animator, "step");
        Assert.Null(FindObjectOfType<EffectControl>());
    }
}
