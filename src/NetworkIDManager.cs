/*
 * Routes index-addressed messages to the registered object that carries that index. Objects sit in
 * a static table grouped by concrete type, which is filled from the scene at Start and kept up by
 * AddNetworkID and RemoveNetworkID. Deserialize scans every type's list and hands the message to
 * the first index match, returning that object's answer.
 */
using System;
using System.Collections.Generic;
using Steamworks;
using UnityEngine;

/// <summary>
/// Hands the messages for an object index to the registered object with that index.
/// </summary>
public class NetworkIDManager : MonoBehaviour_Network
{
    private static readonly Dictionary<Type, List<MonoBehaviour_ID_Network>> networkIDs = new Dictionary<Type, List<MonoBehaviour_ID_Network>>();

    private void Start()
    {
        foreach (MonoBehaviour_ID_Network obj in FindObjectsOfType<MonoBehaviour_ID_Network>())
        {
            AddNetworkID(obj, obj.GetType());
        }
    }

    public static void AddNetworkID(MonoBehaviour_ID_Network obj, Type type)
    {
        if (!networkIDs.ContainsKey(type))
        {
            networkIDs[type] = new List<MonoBehaviour_ID_Network>();
        }
        // The guard keeps a repeated registration, such as Start after an explicit add, from
        // listing an object twice.
        if (!networkIDs[type].Contains(obj))
        {
            networkIDs[type].Add(obj);
        }
    }

    public static void RemoveNetworkID(MonoBehaviour_ID_Network obj, Type type)
    {
        if (networkIDs.ContainsKey(type))
        {
            networkIDs[type].Remove(obj);
        }
    }

    public override bool Deserialize(Message_NetworkBehaviour msg, CSteamID remoteID)
    {
        Message_NetworkBehaviour_ID idMessage = msg as Message_NetworkBehaviour_ID;
        if (idMessage != null)
        {
            foreach (List<MonoBehaviour_ID_Network> objects in networkIDs.Values)
            {
                // Destroyed objects still in a list compare equal to null and are skipped.
                MonoBehaviour_ID_Network obj = objects.Find(o => o != null && o.ObjectIndex == idMessage.ObjectIndex);
                if (obj != null)
                {
                    return obj.Deserialize(msg, remoteID);
                }
            }
        }
        return base.Deserialize(msg, remoteID);
    }
}
