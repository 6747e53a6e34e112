/*
 * Tests the free-flight camera that detaches from a player. Scene assembles a local player with
 * mouse-look, bob and model pivots, plus an inactive camera holding FlightCamera, so the
 * components wake only after their fields are set. The tests toggle flight, measure movement per
 * 0.1 s frame under held keys, and check that returning reattaches the camera and restores player
 * control. The second test covers the cheat-gated record and replay keys and the jump toward a
 * collider.
 */
using EZCameraShake;
using UnityEngine;
using Xunit;

public class FlightCameraTests : SceneTest
{
    /// <summary>
    /// Set by Scene so that the tests can reach the player it built.
    /// </summary>
    private Network_Player player;

    private FlightCamera Scene()
    {
        player = Network(Me).GetLocalPlayer();
        player.gameObject.AddComponent<PersonController>();
        PlayerScript script = player.gameObject.AddComponent<PlayerScript>();
        script.mouseLookXScript = player.gameObject.AddComponent<MouseLook>();
        script.mouseLookYScript = Child<MouseLook>(player);
        player.cameraBobAnimator = player.gameObject.AddComponent<Animator>();
        player.playerPivot = Child<Animator>(player).transform;
        player.currentModel = Child<PlayerModel>(player);
        player.currentModel.cameraHolder = Child<Animator>(player.currentModel).transform;
        GameObject camera = new GameObject();
        // The camera is kept inactive until the end, so the FlightCamera and MouseLook on it run
        // their startup with the speeds and references already assigned.
        camera.SetActive(false);
        camera.transform.SetParent(player.currentModel.cameraHolder, false);
        camera.AddComponent<CameraShaker>();
        camera.AddComponent<Camera>();
        player.flightCamera = camera.AddComponent<FlightCamera>();
        player.flightCamera.mouseLookScript = camera.AddComponent<MouseLook>();
        player.flightCamera.mouseLookScript.enabled = player.flightCamera.enabled = false;
        player.flightCamera.accelerationSpeed = 100f;
        player.flightCamera.deAccelerationSpeed = 10f;
        player.flightCamera.maxVelocity = 2f;
        camera.SetActive(true);
        Make<ChatManager>();
        return player.flightCamera;
    }

    /// <summary>
    /// Returns how far the camera moved during one 0.1 s frame.
    /// </summary>
    private static float Step(FlightCamera flight)
    {
        Vector3 before = flight.transform.position;
        EngineHost.Frame(0.1f);
        return Vector3.Distance(before, flight.transform.position);
    }

    [Fact]
    public void FlyingLeavesThePlayerAndComesBack()
    {
        FlightCamera flight = Scene();
        player.PlayerScript.mouseLookXScript.rotationX = 30f;
        flight.Toggle(true);
        Assert.Null(flight.transform.parent);
        Assert.True(player.currentModel.thirdPersonSettings.ThirdPersonModel);
        Assert.False(player.PersonController.IsMovementFree || player.PlayerScript.mouseLookXScript.enabled || flight.GetComponent<CameraShaker>().enabled);
        // Flight takes over the player's horizontal look angle, so the view does not jump.
        Assert.Equal(30f, flight.mouseLookScript.rotationX);
        EngineHost.Press(KeyCode.W);
        // With acceleration 100, one frame reaches the cap of 2 per second, which moves the camera
        // 0.2.
        Assert.Equal(0.2f, Step(flight), 3);
        EngineHost.Press(KeyCode.LeftControl);
        // Holding LeftControl makes the step 1 instead of 0.2, five times as far.
        Assert.Equal(1f, Step(flight), 3);
        EngineHost.Release(KeyCode.W);
        EngineHost.Release(KeyCode.LeftControl);
        Step(flight);
        // After the keys are released, the camera decelerates at 10 per second rather than
        // stopping at once. The second step is still moving, but slowly.
        Assert.InRange(Step(flight), 0.01f, 0.5f);
        ChatTextFieldController.IsChatWindowSelected = true;
        // While the chat field is selected, flight input is ignored.
        Assert.Equal(0f, Step(flight));
        EngineHost.Press(KeyCode.LeftShift);
        flight.Toggle(true);
        // With LeftShift held, toggling back leaves the player and the camera at the same point,
        // with the camera reattached at zero local offset.
        Assert.Equal(flight.transform.position, player.transform.position);
        Assert.Same(player.currentModel.cameraHolder, flight.transform.parent);
        Assert.True(player.PersonController.IsMovementFree && player.PlayerScript.mouseLookXScript.enabled && flight.GetComponent<CameraShaker>().enabled);
        Assert.Equal(Vector3.zero, flight.transform.localPosition);
    }

    [Fact]
    public void CheatKeysRecordReplayAndJump()
    {
        FlightCamera flight = Scene();
        flight.Enable(true);
        flight.transform.position = new Vector3(1f, 2f, 3f);
        EngineHost.Press(KeyCode.PageDown);
        EngineHost.Frame(0.1f);
        // Without AllowCheats, PageDown records nothing and posts no chat message.
        Assert.Empty(ComponentManager<ChatManager>.Value.messages);
        Cheat.AllowCheats = true;
        EngineHost.Press(KeyCode.PageDown);
        EngineHost.Frame(0.1f);
        flight.transform.position = Vector3.zero;
        EngineHost.Press(KeyCode.PageUp);
        EngineHost.Frame(0.1f);
        flight.transform.position = Vector3.zero;
        EngineHost.Frame(0.1f);
        // While recording is on, the camera is put back at the saved (1,2,3) each frame, even
        // after being moved away.
        Assert.Equal(new Vector3(1f, 2f, 3f), flight.transform.position);
        EngineHost.Press(KeyCode.PageUp);
        EngineHost.Frame(0.1f);
        Assert.Equal(new[] { "Camera record pos/rot saved", "Camera recording enabled", "Camera recording disabled" }, ComponentManager<ChatManager>.Value.messages);

        flight.transform.position = Vector3.zero;
        Make<Collider>().transform.position = new Vector3(0f, 0f, 10f);
        EngineHost.Press(KeyCode.LeftControl);
        EngineHost.Press(KeyCode.Mouse1);
        EngineHost.Frame(0.1f);
        // Ctrl + right mouse jumps toward the collider at z=10 and stops 2.5 short, at z=7.5.
        Assert.Equal(new Vector3(0f, 0f, 7.5f), flight.transform.position);
    }
}
