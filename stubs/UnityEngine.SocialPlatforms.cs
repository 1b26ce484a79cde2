// Stand-in for the engine's social API (UnityEngine.SocialPlatforms and Social): the active
// platform answers; before a sign-in service is activated, no one is signed in.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ShowLeaderboardUI();
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
    }

    /// <summary>
    /// The default platform here refuses every sign-in, unlike Unity's local platform, which signs
    /// its local user in.
    /// </summary>
    class Local : ISocialPlatform, ILocalUser
    {
        public ILocalUser localUser => this;
        public bool authenticated => false;
        public void Authenticate(Action<bool> callback) => callback(false);
        public void ShowLeaderboardUI() => Engine.Log("no leaderboard: not signed in");
        public void ReportProgress(string achievementID, double progress, Action<bool> callback) => callback(false);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static ISocialPlatform _active;
        public static ISocialPlatform Active { get => _active ?? (_active = new Local()); set => _active = value; }
        public static ILocalUser localUser => Active.localUser;
        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
    }
}
