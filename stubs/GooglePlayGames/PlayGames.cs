// Stand-in for Google Play Games and UnityEngine.Social: sign-in is never granted, reports and UIs do nothing.
using System;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
        /// <summary>
        /// Activate only returns the instance here; the library's Activate also makes it
        /// Social.Active, so that Social calls go to Play Games.
        /// </summary>
        public static PlayGamesPlatform Activate() => Instance;
        public void SignOut() { }
        public void ReportProgress(string id, double progress, Action<bool> callback) => callback?.Invoke(false);
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public interface ISavedGameClient { }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        string id { get; }
        string userName { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated => false;
            public string id => "";
            public string userName => "";
            public void Authenticate(Action<bool> callback) => callback?.Invoke(false);
        }

        public static ILocalUser localUser { get; } = new LocalUser();
        public static void ReportScore(long score, string board, Action<bool> callback) => callback?.Invoke(false);
        public static void ShowAchievementsUI() { }
        public static void ShowLeaderboardUI() { }
    }
}
