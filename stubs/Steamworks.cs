// Plain stand-in for the Steamworks sign-in and achievements service; not the real thing.
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamAPI { public static bool Init() => true; }

    public static class SteamUserStats
    {
        static readonly HashSet<string> marked = new(), stored = new();
        public static bool SetAchievement(string name) { marked.Add(name); return true; }
        public static bool StoreStats() { stored.UnionWith(marked); return true; }
        public static bool GetAchievement(string name, out bool achieved) { achieved = stored.Contains(name); return true; }
        internal static void Reset() { marked.Clear(); stored.Clear(); }
    }
}
