/// <summary>
/// Achievement and leaderboard ids.
/// </summary>
public static class GPGSIds
{
    public const string achievement_250_hit = "YOUR_ACHIEVEMENT_250_HIT_ID";
    /// <summary>
    /// ShowLeaderboard opens this board, and DEADF reports every finished round's score to it.
    /// </summary>
    public const string leaderboard_leaderboard = "YOUR_LEADERBOARD_ID";
    public const string achievement_150_hit = "YOUR_ACHIEVEMENT_150_HIT_ID";
    public const string achievement_300_hit = "YOUR_ACHIEVEMENT_300_HIT_ID";
    public const string achievement_200_hit = "YOUR_ACHIEVEMENT_200_HIT_ID";
    /// <summary>
    /// A different id from leaderboard_leaderboard, which is the board the menu both opens and
    /// reports to.
    /// </summary>
    public const string leaderboard_best_score = "YOUR_BEST_SCORE_LEADERBOARD_ID";
    public const string achievement_100_hit = "YOUR_ACHIEVEMENT_100_HIT_ID";
}
