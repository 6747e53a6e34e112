using System.Linq;
using FMODUnity;
using UnityEngine;
using Xunit;

public class BossTests : SceneTest
{
    /// <summary>
    /// Attaches a Dialogue with two voice entries, "v0" and "v1", so that tests can find out which
    /// voice index played from the one-shot path.
    /// </summary>
    private static Dialogue Voices(Component owner)
    {
        Dialogue dialogue = owner.gameObject.AddComponent<Dialogue>();
        dialogue.voiceDatas.Add(new VoiceData { eventRef = "v0" });
        dialogue.voiceDatas.Add(new VoiceData { eventRef = "v1" });
        return dialogue;
    }

    private static void Kill()
    {
        Object.Destroy(Object.FindObjectsOfType<Light>().Last().gameObject);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void HyenasRespawnOnTheHostUntilTheExitMoves(bool host)
    {
        Raft_Network network = Network(host ? Me : Other);
        Player(Other);
        GameObject hyena = Make<Light>().gameObject;
        // Both spawners share the same hyena prefab, so each spawn adds a Light that Kill can find
        // later.
        LandmarkEntitySpawner[] spawners = { Make<LandmarkEntitySpawner>("entityPrefab", hyena), Make<LandmarkEntitySpawner>("entityPrefab", hyena) };
        QuestEventBase exit = Make<QuestEventBase>();
        // The 0.5 s check timer and the 1 s spawn timer mean that a 1.5 s step covers a full spawn
        // cycle. A death difference of 1 means a single kill is enough to trigger a respawn.
        Boss_OlofPart1 boss = Make<Boss_OlofPart1>("entityCollection", Make<LandmarkEntityCollection>("spawners", spawners), "olofExitInteractable", exit, "deathDifferenceRequiredToSpawn", 1, "ObjectIndex", 80U,
            "timerCheckForSpawnCondition", new TimerEventer { time = 0.5f }, "spawnHyenaTimer", new TimerEventer { time = 1f });
        boss.Set("dialogue", Voices(boss));
        EngineHost.Frames(1.5f);
        // Only the host spawns, so a client ends this step with both spawners still empty.
        Assert.Equal(host, spawners.All(s => s.HasSpawned));
        if (!host)
        {
            // A client plays the voice index named in the host's dialogue message: index 1 maps to
            // "v1".
            SendAs(Other, network, new Message_Dialogue(Messages.Dialogue, network.NetworkIDManager, 80U, Other, 1));
            EngineHost.Frame(0.1f);
            Assert.Equal("v1", RuntimeManager.OneShots.Single().path);
            return;
        }
        // On its first spawn the host tells the other player to play voice 0.
        Assert.Equal(0, ((Message_Dialogue)Sent(Other).Single()).voiceIndex);
        Kill();
        EngineHost.Frames(1.5f);
        Assert.True(spawners[1].HasSpawned);
        // The first spawn plays "v0" and the respawn plays "v1", so the lines advance rather than
        // repeat.
        Assert.Equal(new[] { "v0", "v1" }, RuntimeManager.OneShots.Select(s => s.path));
        // Moving the exit interactable off state 0 stops further respawns, even after another
        // kill.
        exit.CurrentObjectStateIndex = 1;
        Kill();
        EngineHost.Frames(2f);
        Assert.False(spawners[1].HasSpawned);
    }

    [Fact]
    public void MeatIsThrownAlongTheCurveOnTheAnimationEvent()
    {
        Raft_Network network = Network(Me);
        Player(Other);
        // The hand is at (0,1,0) and the target at (4,1,0), so the midpoint of the throw is
        // (2,1,0) before throwHeight is added.
        Transform meat = At(0, 0, 0), hand = At(0, 1, 0), target = At(4, 1, 0);
        AnimatorController animator = Make<AnimatorController>("animator", Make<Animator>());
        Boss_OlofPart2 boss = Make<Boss_OlofPart2>("meat", meat, "handParent", hand, "animatorController", animator, "totalThrowTime", 1f, "throwHeight", 2f, "ObjectIndex", 81U);
        boss.dialogue = Voices(boss);
        boss.hyenaState = new AI_State_Wait_HyenaBossEat { meatTargetPoint = target };
        EngineHost.Frame(0.1f);
        boss.StartThrowingMeat();
        // The second call is ignored: only one dialogue message, one throw message and one voice
        // line are recorded.
        boss.StartThrowingMeat();
        Assert.Equal(new[] { Messages.Dialogue, Messages.OlofThrowMeat }, Sent(Other).Select(m => m.Type));
        Assert.Equal("v1", RuntimeManager.OneShots.Single().path);
        EngineHost.Frames(0.5f);
        Assert.Same(hand, meat.parent);
        // The throw begins only when the animator's "Throw" event arrives, not when
        // StartThrowingMeat is called.
        EngineHost.SendMessage(animator.gameObject, "AnimationEventCallback", "Throw");
        EngineHost.Frames(0.5f);
        // Halfway through the 1 s throw the meat sits at (2,1,0) raised by throwHeight 2, which
        // gives (2,3,0). Its scale is 0.75 at this point.
        Assert.Equal(new Vector3(2f, 3f, 0f), meat.position);
        Assert.Equal(0.75f, meat.localScale.x, 3);
        EngineHost.Frames(0.6f);
        // Once totalThrowTime has passed, the meat is parented to the target with zero local
        // offset and unit scale.
        Assert.Equal((target, Vector3.zero, Vector3.one), (meat.parent, meat.localPosition, meat.localScale));

        // A throw message received from the other player puts the meat back in the hand.
        SendAs(Other, network, new Message_NetworkBehaviour_ID(Messages.OlofThrowMeat, network.NetworkIDManager, 81U));
        EngineHost.Frame(0.1f);
        Assert.Same(hand, meat.parent);
        // After ResetThrow, a later "Throw" event no longer launches the meat.
        boss.ResetThrow();
        EngineHost.SendMessage(animator.gameObject, "AnimationEventCallback", "Throw");
        EngineHost.Frames(2f);
        Assert.Same(hand, meat.parent);
    }
}
