// Stand-in for Steamworks.NET's SteamUser and SteamUserStats (Riley Labrecque, over Valve's Steam API):
// Steam is a sign-in service and is not rebuilt, so no user is logged on and every stats call fails
// (returns false) and changes nothing.
namespace Steamworks
{
    public static class SteamUser
    {
        public static bool BLoggedOn() => false;
    }

    public static class SteamUserStats
    {
        public static bool GetAchievement(string pchName, out bool pbAchieved)
        {
            pbAchieved = false;
            return false;
        }

        public static bool SetAchievement(string pchName) => false;

        public static bool StoreStats() => false;

        public static bool ResetAllStats(bool bAchievementsToo) => false;
    }
}
