/*
 * Keeps one persistent instance and wraps Google Play Games in static methods. Login activates the
 * platform and authenticates, and the score, leaderboard and achievement calls act only for an
 * authenticated user.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GooglePlayManager : MonoBehaviour {
    public static GooglePlayManager Instance = null;
    public LevelStats LevelStats;

    public void Awake()
    {
        if (Instance == null) {
            Instance = this;
        }

        else if (Instance != this) {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }

    public static void Login(Action successAction)
    {
        var config = new PlayGamesClientConfiguration.Builder()
            .Build();

        // Activate makes Play Games the provider behind Unity's Social API, so the Social calls
        // below reach it.
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();

        Social.localUser.Authenticate((bool success) => {
            successAction.Invoke();
        });
    }

    public static void AddScoreToLeaderBoard(long score)
    {
        if (Social.localUser.authenticated) {
            PlayGamesPlatform.Instance.ReportScore(score, GameConstants.LeaderboardId, (bool success) => { });
        }
    }

    public static void GetUserScore(Action<LeaderboardScoreData> scoreFetchedCallback)
    {
        // When the player is not signed in, this returns without calling the callback.
        if (!Social.localUser.authenticated)
        {
            return;
        }

        // Asks for a single player-centred entry over all time.
        PlayGamesPlatform.Instance.LoadScores(
            GameConstants.LeaderboardId,
            LeaderboardStart.PlayerCentered,
            1,
            LeaderboardCollection.Public,
            LeaderboardTimeSpan.AllTime,
            scoreFetchedCallback);
    }

    public static void ShowScores()
    {
        if (Social.localUser.authenticated) {
            Social.ShowLeaderboardUI();
        }
        else {
            // Signs in first, then opens the leaderboard from the login callback.
            Login(() => {
                Social.ShowLeaderboardUI();
            });
        }
    }

    public static void AddAchievementProgress(string achievementId)
    {
        if (Social.localUser.authenticated) {
            // Sends a progress value of 1; the result is ignored.
            Social.ReportProgress(achievementId, 1, (bool success) => { });
        }
    }
}
