/*
 * Unlocks a Steam achievement by the enum member's name, so ach_tier2Trader is set as the string
 * "ach_tier2Trader" and each member must match a Steam achievement name.
 */
using Steamworks;

public enum AchievementType
{
    ach_tier2Trader,
    ach_tier3Trader
}

public static class AchievementHandler
{
    /// <summary>
    /// Steam keeps the achievements.
    /// </summary>
    public static void UnlockAchievement(AchievementType achievement)
    {
        SteamUserStats.SetAchievement(achievement.ToString());
    }
}
