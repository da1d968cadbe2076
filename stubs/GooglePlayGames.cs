// Stand-in for Google Play Games for Unity (namespace GooglePlayGames and the Android plug-in types that
// src/GooglePlayGames and src/Plugins/Android name): there is no sign-in service here. Each call prints what it
// was asked and answers its callback with false. The types at the end are bare declarations that nothing calls.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public static void Activate() => Social.Active = Instance;

        /// <summary>
        /// Here the platform is its own local user; the plugin returns a separate user object.
        /// </summary>
        public ILocalUser localUser => this;
        public void Authenticate(Action<bool> callback) => Answer("sign in", callback);
        public void ReportProgress(string achievementID, double progress, Action<bool> callback) => Answer("achievement " + achievementID + " progress " + progress, callback);
        public void ReportScore(long score, string board, Action<bool> callback) => Answer("score " + score + " to leaderboard " + board, callback);
        public void ShowAchievementsUI() => Answer("show the achievements", null);
        public void ShowLeaderboardUI(string leaderboardId) => Answer("show leaderboard " + leaderboardId, null);

        static void Answer(string asked, Action<bool> callback)
        {
            Console.WriteLine("Play Games: " + asked + " (no sign-in service here)");
            callback?.Invoke(false);
        }
    }

    public class PlayerStats { }
}

namespace GooglePlayGames.BasicApi { public enum CommonStatusCodes { } }
namespace GooglePlayGames.BasicApi.Multiplayer { public class Invitation { } }
namespace GooglePlayGames.Native.PInvoke { public class PlatformConfiguration { } }
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }
    public class PendingResult<R> { }
    public class GoogleApiClient { }
}
namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject { }
    public class PlayerStats { }
}
