/// <summary>
/// The scene's one instance of T, set by that instance when it wakes.
/// </summary>
public static class ComponentManager<T>
{
    public static T Value;
}
