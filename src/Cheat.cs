public static class Cheat
{
    /// <summary>
    /// The game's cheat setting.
    /// </summary>
    public static bool AllowCheats;

    public static bool AllowCheatsForLocalPlayer()
    {
        return AllowCheats;
    }
}
