/*
 * Runs a host-only hyena respawn loop for a boss encounter. One timer regularly checks whether
 * spawning is allowed. While it is, a second timer fires, makes every available spawner spawn and
 * advances the dialogue over the network. Clients do no spawning; they only turn dialogue messages
 * into local voice playback through Deserialize.
 */
using System.Collections.Generic;
using UnityEngine;
using Steamworks;

public class Boss_OlofPart1 : MonoBehaviour_ID_Network
{
    [SerializeField] private Dialogue dialogue = default;
    [SerializeField] private LandmarkEntityCollection entityCollection = default;
    [SerializeField] private QuestEventBase olofExitInteractable = default;
    [SerializeField] private TimerEventer spawnHyenaTimer = default;
    [SerializeField] private TimerEventer timerCheckForSpawnCondition = default;
    /// <summary>
    /// Spawning is allowed while the gap between available spawners and total spawners is at most
    /// this value.
    /// </summary>
    public int deathDifferenceRequiredToSpawn;

    private List<LandmarkEntitySpawner> availableSpawners = new List<LandmarkEntitySpawner>();
    private bool canSpawn;
    private Raft_Network network;

    private void Start()
    {
        // Both timers are wired up only on the host, and Update also ticks them only there.
        if (Raft_Network.IsHost)
        {
            timerCheckForSpawnCondition.Initialize();
            timerCheckForSpawnCondition.OnTimerReached += CheckSpawnCondition;

            spawnHyenaTimer.Initialize();
            spawnHyenaTimer.OnTimerReached += ActivateRespawn;
        }

        network = ComponentManager<Raft_Network>.Value;
    }
    private void Update()
    {
        if (Raft_Network.IsHost)
        {
            timerCheckForSpawnCondition.DoUpdate(Time.deltaTime, true);

            if (canSpawn)
            {
                spawnHyenaTimer.DoUpdate(Time.deltaTime, true);
            }
        }
    }
    private void ActivateRespawn()
    {
        ActivateSpawn(availableSpawners);
    }
    private void ActivateSpawn(List<LandmarkEntitySpawner> spawners)
    {
        foreach (LandmarkEntitySpawner spawner in spawners)
        {
            spawner.ManuallySpawn();
        }

        if (dialogue != null)
        {
            dialogue.PlayNextVoice_Networked(null);
        }
    }
    private void CheckSpawnCondition()
    {
        // Once the exit interactable has moved past its first state, spawning is switched off and
        // the cached spawner list is emptied.
        if(olofExitInteractable != null && olofExitInteractable.CurrentObjectStateIndex > 0)
        {
            availableSpawners.Clear();
            SetCanSpawn(false);
            return;
        }

        availableSpawners = entityCollection.GetSpawnersWhichHaventSpawned();
        // With 5 spawners, 3 returned and a value of 2, the gap is 2 and spawning is allowed; with
        // 1 returned the gap is 4 and it is blocked.
        if (Mathf.Abs(availableSpawners.Count - entityCollection.spawners.Length) <= deathDifferenceRequiredToSpawn)
        {
            SetCanSpawn(true);
        }
        else
        {
            SetCanSpawn(false);
        }
    }

    private void SetCanSpawn(bool value)
    {
        // The spawn timer restarts only when the permission actually changes, so repeated checks
        // with the same result do not keep resetting it.
        if (canSpawn != value)
        {
            canSpawn = value;
            spawnHyenaTimer.ResetTimer();
        }
    }
    public override bool Deserialize(Message_NetworkBehaviour msg, CSteamID remoteID)
    {
        switch (msg.Type)
        {
            case Messages.Dialogue:
                Message_Dialogue dialogueMsg = msg as Message_Dialogue;
                // Dialogue messages play the voice locally for the player whose SteamID the
                // message carries.
                dialogue.PlayVoice(dialogueMsg, network.GetPlayerFromID(dialogueMsg.SteamID));
                return true;
        }

        return base.Deserialize(msg, remoteID);
    }
}
