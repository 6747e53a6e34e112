// Stand-in for Steamworks.NET's user stats (the Steam client, a host program that cannot run here):
// the achievements set, kept where a caller can read them back.
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamUserStats
    {
        public static readonly List<string> Achievements = new List<string>();

        public static bool SetAchievement(string pchName)
        {
            Achievements.Add(pchName);
            return true;
        }
    }
}
