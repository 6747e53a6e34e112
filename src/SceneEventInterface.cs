/// <summary>
/// Scene-wide event kinds and the callback for components receiving them.
/// </summary>
public enum SceneEvent
{
    DestroyStaticInstances
}

public interface SceneEventInterface
{
    void OnSceneEvent(SceneEvent sceneEvent);
}
