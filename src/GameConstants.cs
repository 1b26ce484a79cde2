// ReSharper disable once CheckNamespace
public static class GameConstants
{
    /// <summary>
    /// These are static fields rather than const, so each value is read at the point of use and can
    /// be reassigned at run time.
    /// </summary>
    public static string LeaderboardId = "YOUR_LEADERBOARD_ID";
    public static float MusicVolume = -17f;
    /// <summary>
    /// Each event field holds the exact text that is sent. Code should refer to the field rather
    /// than repeat the literal, because a value does not always spell the same as its field name.
    /// </summary>
    public static class Events
    {
        public static string RewardPickup = "RewardPickup";
        public static string Crashed = "Crashed";
        public static string Paused = "Paused";
        public static string Unpaused = "Unpaused";
        public static string DecreasedGraphics = "DecreasedGraphics";
        public static string IncreasedGraphics = "IncreasedGrapics";
        public static string TurnedOffMusic = "TurnedOffMusic";
        public static string TurnedOffSFX = "TurnedOffSFX";
        public static string UnlockedDog = "UnlockedDog";
        public static string OpenedStore = "OpenedStore";
        public static string CheckedHighscore = "CheckedHighscore";
        public static string RestartedGame = "RestartedGame";
        public static string NewStage = "NewStage";
        public static string QuitGame = "QuitGame";
    }
}
