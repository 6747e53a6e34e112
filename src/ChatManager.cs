using System.Collections.Generic;
using UnityEngine;

public class ChatManager : MonoBehaviour
{
    public List<string> messages = new List<string>();

    private void Awake()
    {
        ComponentManager<ChatManager>.Value = this;
    }

    /// <summary>
    /// A line for the local player's chat only.
    /// </summary>
    public static void SendDebugChatMessage(string text)
    {
        ComponentManager<ChatManager>.Value.messages.Add(text);
    }
}
