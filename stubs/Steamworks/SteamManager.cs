// Stand-in for SteamManager (the helper script Steamworks.NET projects carry, global namespace): it
// starts the Steam API in a real build; Steam is not rebuilt here, so it is never initialized.
using UnityEngine;

public class SteamManager : MonoBehaviour
{
    public static bool Initialized => false;
}
