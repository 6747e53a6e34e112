using System.Linq;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static bool IsLeavingGame { get; private set; }

    private void Awake()
    {
        IsLeavingGame = false;
    }

    /// <summary>
    /// Tells the scene's objects to let go of their static instances before the world goes.
    /// </summary>
    public void LeaveGame()
    {
        IsLeavingGame = true;
        foreach (SceneEventInterface listener in FindObjectsOfType<MonoBehaviour>().OfType<SceneEventInterface>())
        {
            listener.OnSceneEvent(SceneEvent.DestroyStaticInstances);
        }
    }
}
