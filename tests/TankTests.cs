/*
 * Checks how listeners on a tank react to fill changes made through ModifyTank. Each test builds
 * the tank and its listener with Make, so their fields are set before the objects wake. Values
 * that move over time are read only after EngineHost.Frame or Frames has run, and immediate
 * effects are asserted right after the call.
 */
using System.Linq;
using FMODUnity;
using UnityEngine;
using Xunit;

public class TankTests : SceneTest
{
    [Theory]
    [InlineData(true, 1)]
    [InlineData(false, 0)]
    public void GaugeTurnsTowardTheFillAndReportsOnTheHost(bool host, int reports)
    {
        // The local player hosts only in the first case, and the paired count expects
        // OnGaugeUpdateAction to fire once on the host and never on a client.
        Network(host ? Me : Other);
        Tank tank = Make<Tank>();
        Transform needle = At(0, 0, 0);
        needle.localEulerAngles = new Vector3(10f, 20f, 0f);
        Tank_Gauge gauge = Make<Tank_Gauge>("connectedTank", tank, "fuelGaugeMeter", needle, "pointerMaxAngle", 0f);
        int fired = 0;
        gauge.OnGaugeUpdateAction += () => fired++;
        tank.ModifyTank(50f, false);
        EngineHost.Frame(0.1f);
        // After one 0.1 s frame the needle is expected at 270 − 135 × 0.3 = 229.5 degrees, not yet
        // at its target, so it turns over several frames.
        Assert.Equal(270f - 135f * 0.3f, needle.localEulerAngles.z, 2);
        EngineHost.Frames(5f);
        // Five seconds of frames settle it at 135, and only z turns, because the starting x of 10
        // and y of 20 are kept.
        Assert.Equal(135f, needle.localEulerAngles.z, 0);
        Assert.Equal(10f, needle.localEulerAngles.x, 2);
        Assert.Equal(20f, needle.localEulerAngles.y, 2);
        tank.ModifyTank(0.3f, false);
        Assert.Equal(reports, fired);
    }

    [Fact]
    public void ScalerFollowsTheFill()
    {
        Tank tank = Make<Tank>();
        ObjectScaler scaler = Make<ObjectScaler>("maxScale", new Vector3(2f, 2f, 2f), "scaleSpeed", 100f);
        Make<Tank_GaugeObjectScaler>("tank", tank, "objectScaler", scaler);
        tank.ModifyTank(25f, false);
        // The scale is unchanged right after the fill change and reaches 0.5 only once a frame has
        // run.
        Assert.Equal(Vector3.one, scaler.transform.localScale);
        EngineHost.Frame(0.1f);
        Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), scaler.transform.localScale);
    }

    [Fact]
    public void PlayersHandSetsTheAnimatorAndHatchesSound()
    {
        Tank tank = Make<Tank>();
        Animator animator = Make<Animator>();
        Tank_Listener_Animation listener = Make<Tank_Listener_Animation>("tank", tank, "animatorController", animator, "eventEmitter_TankOpened", "open");
        EngineHost.Frame(0.1f);
        foreach (AnimatorPropertyType kind in new[] { AnimatorPropertyType.Float, AnimatorPropertyType.Bool, AnimatorPropertyType.Trigger, AnimatorPropertyType.Int })
        {
            listener.animationSettings = new AnimatorPropertySetting_Legit { propertyType = kind, parameterName = kind.ToString(), floatValue = 1f, boolValue = true, intValue = 3 };
            // Only the call with true as its second argument is expected to write the parameter,
            // and the call with false leaves the animator without it.
            tank.ModifyTank(1f, false);
            Assert.False(animator.parameters.ContainsKey(kind.ToString()));
            tank.ModifyTank(1f, true);
        }
        // Values come in loop order: float 1, bool true, trigger stored as true, int 3.
        Assert.Equal(new object[] { 1f, true, true, 3 }, animator.parameters.Values);
        listener.OnHatchOpened();
        listener.OnHatchClosed();
        // Opening and then closing the hatch plays exactly one one-shot, the opened event.
        Assert.Equal("open", RuntimeManager.OneShots.Single().path);
    }

    [Fact]
    public void RecyclerShowsCubesAsTheAmountRises()
    {
        Renderer[] cubes = Enumerable.Range(0, 8).Select(i => new GameObject().AddComponent<Renderer>()).ToArray();
        Animator animator = Make<Animator>();
        Tank_Recycler_Output recycler = Make<Tank_Recycler_Output>("maxCapacity", 4f, "trashCubeRenderers", cubes, "recyclerAnimator", animator);
        // Zero leaves the animator untouched, while 2 against a capacity of 4 shows the first four
        // of the eight cubes and sets FlapOpen.
        recycler.ModifyTank(0f, false);
        Assert.Empty(animator.parameters);
        recycler.ModifyTank(2f, false);
        Assert.Equal(new[] { true, true, true, true, false }, cubes.Take(5).Select(c => c.enabled));
        Assert.True((bool)animator.parameters["FlapOpen"]);
    }
}
