using UnityEngine;

public class ChatTextFieldController : MonoBehaviour
{
    /// <summary>
    /// True while the chat field has focus.
    /// </summary>
    public static bool IsChatWindowSelected;
}
