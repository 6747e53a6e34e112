using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class VoiceData
{
    [FMODUnity.EventRef]
    public string eventRef;
}

[Serializable]
public class Message_Dialogue : Message_NetworkBehaviour_ID_SteamID
{
    public int voiceIndex;

    public Message_Dialogue(Messages type, MonoBehaviour_Network behaviour, uint objectIndex, Steamworks.CSteamID steamID, int voiceIndex) : base(type, behaviour, objectIndex, steamID)
    {
        this.voiceIndex = voiceIndex;
    }
}

/// <summary>
/// Voice lines of a network object: the host plays them and tells the others which one.
/// </summary>
public class Dialogue : MonoBehaviour
{
    public List<VoiceData> voiceDatas = new List<VoiceData>();

    private int nextVoiceIndex;

    public void PlayVoice_Networked(VoiceData voiceData)
    {
        Play(voiceData);
        Raft_Network network = ComponentManager<Raft_Network>.Value;
        MonoBehaviour_ID_Network networkObject = GetComponentInParent<MonoBehaviour_ID_Network>();
        network.RPC(new Message_Dialogue(Messages.Dialogue, network.NetworkIDManager, networkObject.ObjectIndex, network.GetLocalPlayer().steamID, voiceDatas.IndexOf(voiceData)), Target.Other, Steamworks.EP2PSend.k_EP2PSendReliable, NetworkChannel.Channel_Game);
    }

    /// <summary>
    /// The lines in turn, from the first again after the last; the player is who it is spoken to, null for all.
    /// </summary>
    public void PlayNextVoice_Networked(Network_Player player)
    {
        PlayVoice_Networked(voiceDatas[nextVoiceIndex]);
        nextVoiceIndex = (nextVoiceIndex + 1) % voiceDatas.Count;
    }

    public void PlayVoice(Message_Dialogue message, Network_Player player)
    {
        Play(voiceDatas[message.voiceIndex]);
    }

    private void Play(VoiceData voiceData)
    {
        FMODUnity.RuntimeManager.PlayOneShot(voiceData.eventRef, transform.position);
    }
}
