// Stand-in for the games sign-in and leaderboard service (GooglePlayGames): sign-in succeeds,
// reported scores are kept in memory per board and answered from there, and what a player would
// see on the service's screens is a log line.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public enum LeaderboardStart { TopScores, PlayerCentered }
    public enum LeaderboardCollection { Public, Social }
    public enum LeaderboardTimeSpan { Daily, Weekly, AllTime }

    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }

    public class LeaderboardScoreData
    {
        public string Id;
        public long[] Scores;
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        readonly Dictionary<string, List<long>> _boards = new Dictionary<string, List<long>>();
        public static PlayGamesPlatform Instance { get; private set; }
        public ILocalUser localUser => this;
        public bool authenticated { get; private set; }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration) => Instance = Instance ?? new PlayGamesPlatform();

        public static PlayGamesPlatform Activate()
        {
            InitializeInstance(null);
            Social.Active = Instance;
            return Instance;
        }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Engine.Log("signed in to the games service");
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!_boards.ContainsKey(board))
            {
                _boards[board] = new List<long>();
            }
            _boards[board].Add(score);
            callback(true);
        }

        /// <summary>
        /// The player's own scores, best first, up to rowCount.
        /// </summary>
        public void LoadScores(string board, LeaderboardStart start, int rowCount, LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback) =>
            callback(new LeaderboardScoreData { Id = board, Scores = _boards.TryGetValue(board, out var scores) ? scores.OrderByDescending(s => s).Take(rowCount).ToArray() : new long[0] });

        public void ShowLeaderboardUI()
        {
            Engine.Log("leaderboard shown");
            foreach (var board in _boards)
            {
                Engine.Log($"  {board.Key}: best {board.Value.Max()}");
            }
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Engine.Log($"achievement {achievementID}: {progress}");
            callback(true);
        }
    }
}
