/*
 * Covers a range of small engine-side scripts, each set up in isolation. These include ray casts
 * filtered by layer mask, a capped value history, key-driven animator parameters, capture state,
 * movement tracking and following, zone clamping, prefab child lookup, deferred ghost removal,
 * waypoint gateways and gizmo drawing, forced region updates, and a shrinking acid pool that fires
 * a single audio cue. Most tests step simulated frames through EngineHost and check positions,
 * parameters or recorded calls.
 */
using System.Collections.Generic;
using FMODUnity;
using UltimateWater;
using UnityEngine;
using Xunit;

public class EngineScriptsTests : SceneTest
{
    [Fact]
    public void CustomRayHitsBoxesOnTheMaskOnly()
    {
        Collider box = new GameObject().AddComponent<Collider>();
        box.transform.position = new Vector3(0f, 0f, 2.5f);
        CustomRay ray = new CustomRayHitInfo(At(0, 0, 0), 10f).forward;
        ray.ray = new Ray(Vector3.zero, Vector3.forward);
        // The box at z=2.5 lies on the ray's forward path and within its range of 10, so a mask of
        // layer 1 hits it.
        Assert.True(ray.DoRay(1));
        Assert.Equal(0.8f, ray.HitNormalInfo, 3);
        box.gameObject.layer = 3;
        // Moving the box to layer 3 makes it fall outside mask 1. A miss leaves HitNormalInfo at
        // 1.
        Assert.False(ray.DoRay(1));
        Assert.Equal(1f, ray.HitNormalInfo);
        Assert.True(ray.DoRay(1 << 3));
    }

    [Fact]
    public void CurveDisplayerTrimsAndReportsEveryValue()
    {
        AnimationCurveDisplayer displayer = Make<AnimationCurveDisplayer>("values", new List<float>(), "maxSavedValuesLocally", 3);
        List<float> reported = new List<float>();
        displayer.OnValueAdded += reported.Add;
        for (int i = 1; i <= 4; i++)
        {
            displayer.AddValueToList(i);
        }
        // With a cap of 3, after four values only the last two are kept, 3 and 4.
        Assert.Equal(new[] { 3f, 4f }, displayer.values);
        // The event still reports every value added, including the ones trimmed afterwards.
        Assert.Equal(new[] { 1f, 2f, 3f, 4f }, reported);
    }

    [Fact]
    public void KeyPressSetsEachKindOfParameter()
    {
        Animator animator = new GameObject().AddComponent<Animator>();
        AnimationTriggerKeyPress keys = Make<AnimationTriggerKeyPress>("anim", animator);
        AnimatorPropertyType[] kinds = { AnimatorPropertyType.Bool, AnimatorPropertyType.Trigger, AnimatorPropertyType.Int, AnimatorPropertyType.Float };
        foreach (AnimatorPropertyType kind in kinds)
        {
            // All four connections share key Alpha1 and are named after their kind, so one key
            // press sets Bool true, Trigger, Int 4 and Float 2.
            keys.connections.Add(new AnimationTriggerKeyPress.Connection { key = KeyCode.Alpha1, settings = new AnimatorPropertySetting_Legit { propertyType = kind, parameterName = kind.ToString(), boolValue = true, intValue = 4, floatValue = 2f } });
        }
        // This lerped connection moves "Lerp" toward 1 at a speed of 2 per second.
        keys.connections.Add(new AnimationTriggerKeyPress.Connection { key = KeyCode.Alpha2, settings = new AnimatorPropertySetting_Legit { parameterName = "Lerp", floatValue = 1f, lerp = true, lerpSpeed = 2f } });
        EngineHost.Press(KeyCode.Alpha1);
        EngineHost.Press(KeyCode.Alpha2);
        EngineHost.Frame(0.1f);
        Assert.Equal(new object[] { true, true, 4, 2f }, new[] { animator.parameters["Bool"], animator.parameters["Trigger"], animator.parameters["Int"], animator.parameters["Float"] });
        // After one 0.1 s frame: 0 + 2 × 0.1 = 0.2.
        Assert.Equal(0.2f, animator.GetFloat("Lerp"), 3);
        EngineHost.Frames(1f);
        Assert.Equal(1f, animator.GetFloat("Lerp"));
        // Index 4 is the lerped connection. Its routine is cleared once the target is reached.
        Assert.Null(keys.connections[4].settings.lerpRoutine);
    }

    [Fact]
    public void CapturedAnimalIsNoLongerCapturable()
    {
        CaptureAnimal animal = Make<CaptureAnimal>();
        int captured = 0;
        animal.OnIsCaptured += () => captured++;
        Assert.True(animal.IsCapturable);
        animal.IsCaptured = true;
        // Setting IsCaptured raises OnIsCaptured once and makes the animal no longer capturable.
        Assert.Equal(1, captured);
        Assert.False(animal.IsCapturable);
    }

    [Fact]
    public void MovementScriptsFollowAndMeasure()
    {
        Transform mover = At(0, 0, 0);
        VelocityCalculator velocity = mover.gameObject.AddComponent<VelocityCalculator>().Set("maxMagnitude", 10f);
        EstimatedTimeToReachPoint estimate = Make<EstimatedTimeToReachPoint>("tracked", mover);
        Transform pivot = At(7, 0, 7), spawner = At(0, 0, 0);
        FollowTransform_Raft follower = Make<FollowTransform_Raft>("target", mover, "followPositionY", false, "raftCenterPivot", pivot, "spawnerParent", spawner);
        follower.transform.position = new Vector3(0f, 3f, 0f);
        EngineHost.Frame(0.1f);
        mover.position = new Vector3(0.5f, 1f, 0f);
        EngineHost.Frame(0.1f);
        // The mover travels about 1.118 units in a 0.1 s frame, so it measures about 11.18 per
        // second.
        Assert.Equal(Vector3.Distance(Vector3.zero, new Vector3(0.5f, 1f, 0f)) * 10f, velocity.velocityMagnitude, 3);
        // 11.18 is above maxMagnitude 10, and the normalized value equals 1.
        Assert.Equal(1f, velocity.NormalizedVelocity);
        // With followPositionY off, the follower copies x and z but keeps its own height of 3.
        Assert.Equal(new Vector3(0.5f, 3f, 0f), follower.transform.position);
        Assert.Equal(pivot.position, spawner.position);
        estimate.RecalculateEstimatedTime(new Vector3(0.5f, 1f, 30f), 5f);
        // From (0.5,1,0) to (0.5,1,30) is 30 units; at speed 5 that is 30 / 5 = 6.
        Assert.Equal(6f, estimate.TimeBetweenObjects, 3);
    }

    [Fact]
    public void FollowLocalPlayerStaysInsideTheZone()
    {
        Network_Player player = Network(Me).GetLocalPlayer();
        player.transform.position = new Vector3(3f, 5f, 14f);
        FollowLocalPlayerXZ free = Make<FollowLocalPlayerXZ>();
        AreaZone zone = Make<AreaZone>();
        zone.transform.position = new Vector3(0f, 0f, 10f);
        zone.transform.localScale = new Vector3(2f, 2f, 2f);
        FollowLocalPlayerXZ bounded = Make<FollowLocalPlayerXZ>("areaBounds", zone);
        EngineHost.Frame(0.1f);
        // Without bounds, the follower takes the player's x and z and keeps y at 0.
        Assert.Equal(new Vector3(3f, 0f, 14f), free.transform.position);
        // Inside the zone at (0,0,10) with scale 2, the player point is clamped to (2,2,12): x
        // drops from 3 to 2 and z from 14 to 12.
        Assert.Equal(new Vector3(2f, 2f, 12f), bounded.transform.position);
    }

    [Fact]
    public void PrefabLightsGhostsWaypointsAndGizmos()
    {
        Transform prefab = Make<Light>().transform;
        Light inner = Make<Light>();
        inner.transform.SetParent(prefab);
        FindObjectsOfTypeUnderPrefab finder = Make<FindObjectsOfTypeUnderPrefab>("prefabTransform", prefab, "objectArray", new List<GameObject>());
        finder.PopulateObjectArray();
        // The list includes the prefab root as well as its child, in that order.
        Assert.Equal(new[] { prefab.gameObject, inner.gameObject }, finder.objectArray);

        GhostDisplayer ghost = Make<GhostDisplayer>();
        ghost.Hide();
        Assert.False(ghost.gameObject.activeSelf);
        ghost.Show();
        ghost.Remove();
        // Remove destroys the ghost at the end of the frame, so Unity's null check still sees it
        // until the frame has run.
        Assert.True(ghost != null);
        EngineHost.Frame(0.1f);
        Assert.True(ghost == null);

        Waypoint a = Make<Waypoint>(), b = Make<Waypoint>("waypointID", Waypoint.WayPointID.VARUNA_BOSS_INNER);
        b.transform.position = Vector3.up;
        a.gateway = b;
        a.ConnectOtherWaypointAsGateway();
        // Connecting links back, so b's gateway becomes a.
        Assert.Same(a, b.gateway);
        // a counts as a valid gateway for VARUNA_BOSS_INNER because its gateway b has that ID. b's
        // gateway a does not.
        Assert.True(a.IsValidGateway(Waypoint.WayPointID.VARUNA_BOSS_INNER));
        Assert.False(b.IsValidGateway(Waypoint.WayPointID.VARUNA_BOSS_INNER));
        a.OnDrawGizmosSelected();
        Make<Gizmo_LineDrawer>().OnDrawGizmos();
        Make<Gizmo_LineDrawer>("target", b.transform).OnDrawGizmos();
        Make<Gizmo_SphereDrawer>("radius", 3f).OnDrawGizmos();
        // The waypoint draws a cube, and each drawer adds its own shape: a line without a target,
        // a line to b, and a sphere.
        Assert.Equal(new[] { "Cube", "Line", "Line", "Sphere" }, Gizmos.Drawn.ConvertAll(d => d.shape));
        Assert.Equal(Color.magenta, Gizmos.Drawn[1].color);
        // The targeted line runs from the drawer at the origin to b at (0,1,0).
        Assert.Equal((Vector3.zero, Vector3.up), (Gizmos.Drawn[2].a, Gizmos.Drawn[2].b));
        Assert.Equal(3f, Gizmos.Drawn[3].b.x);
    }

    [Fact]
    public void EnteringEitherTriggerUpdatesTheRegionAtOnce()
    {
        Network_Player player = Network(Me).GetLocalPlayer();
        AreaZone zone = Make<AreaZone>();
        // The 100 s update interval keeps the periodic update from running, so any region change
        // must come from the triggers.
        RegionManager regions = Make<RegionManager>("regions", new[] { zone }, "updateInterval", 100f);
        TriggerBoxAction enter = Make<TriggerBoxAction>(), exit = Make<TriggerBoxAction>();
        Make<TriggerForcedRegionUpdate>("enterAction", enter, "exitAction", exit);
        EngineHost.Frame(0.1f);
        player.transform.position = new Vector3(0.5f, 0.5f, 0.5f);
        EngineHost.SendMessage(enter.gameObject, "OnTriggerEnter", player.gameObject.AddComponent<Collider>());
        // At (0.5,0.5,0.5) the player is inside the zone, and entering the trigger sets the region
        // immediately.
        Assert.Same(zone, regions.CurrentRegion);
        player.transform.position = new Vector3(5f, 0f, 0f);
        EngineHost.SendMessage(exit.gameObject, "OnTriggerEnter", player.GetComponent<Collider>());
        // Entering the exit trigger at (5,0,0) also forces an update, and that update finds no
        // region.
        Assert.Null(regions.CurrentRegion);
    }

    [Fact]
    public void WaterSubtractAndAcidPoolCue()
    {
        // Adding the Raft subtract volume also brings in the base WaterVolumeSubtract component.
        Assert.NotNull(new GameObject().AddComponent<WaterVolumeSubtract_Raft>().GetComponent<WaterVolumeSubtract>());
        ShrinkAndDestroy area = Make<ShrinkAndDestroy>("lifeTime", 2f);
        StudioEventEmitter emitter = Make<StudioEventEmitter>();
        Make<AcidPool>("damageAreaShrink", area, "emitter", emitter);
        EngineHost.Frames(0.9f);
        Assert.Empty(emitter.Calls);
        EngineHost.Frames(0.5f);
        // The cue fires once between 0.9 s and 1.4 s of the 2 s lifetime, while the area has
        // shrunk below half scale.
        Assert.Equal(new[] { "TriggerQue" }, emitter.Calls);
        Assert.True(area.transform.localScale.x < 0.5f);
        EngineHost.Frames(1f);
        // After 2.4 s the area has destroyed itself and the cue has not fired again.
        Assert.True(area == null);
        Assert.Single(emitter.Calls);
    }
}
