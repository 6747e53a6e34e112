using UnityEngine;

public class QuestEventBase : MonoBehaviour
{
    /// <summary>
    /// The quest object's current state; the quest sets it.
    /// </summary>
    public int CurrentObjectStateIndex;
}
