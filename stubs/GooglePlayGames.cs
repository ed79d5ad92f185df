// Stand-in for the Play Games sign-in and leaderboard service (GooglePlayGames), which does not run
// here: PlayGamesPlatform as Social.Active, whose local user is always signed in and whose
// leaderboards keep the best score reported to each id. The other types are empty declarations
// that src/GooglePlayGames/IClientImpl.cs compiles against; no game code calls them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private class LocalUser : ILocalUser
        {
            public void Authenticate(Action<bool> callback)
            {
                Debug.Log("Play Games: signed in");
                callback(true);
            }
        }

        private readonly Dictionary<string, long> best = new Dictionary<string, long>();
        public static bool DebugLogEnabled;

        public ILocalUser localUser { get; } = new LocalUser();

        /// <summary>
        /// Makes a new platform the one that Social calls go to.
        /// </summary>
        public static PlayGamesPlatform Activate()
        {
            PlayGamesPlatform platform = new PlayGamesPlatform();
            Social.Active = platform;
            return platform;
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            long old;
            if (!best.TryGetValue(board, out old) || score > old)
            {
                best[board] = score;
            }
            callback(true);
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            long score;
            best.TryGetValue(leaderboardId, out score);
            Debug.Log("Play Games leaderboard " + leaderboardId + ": best " + score);
        }
    }

    public interface TokenClient
    {
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
    }

    public enum CommonStatusCodes
    {
    }

    public class PlayerStats
    {
    }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration
    {
    }
}
