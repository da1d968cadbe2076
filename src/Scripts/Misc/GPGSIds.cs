/*
 * Holds constant ids for the game's achievements and leaderboards, passed as the id argument of
 * Play Games calls. leaderboardButton chooses among the leaderboard constants by menu mode.
 */
namespace Blitz
{
  /// <summary>
  /// The 16 entries are in no particular order, so look them up by name: four score achievements
  /// each for mixed, chaos and airstrike, one first-launch achievement, and three leaderboards.
  /// </summary>
  public static class GPGSIds
  {
    public const string achievement_airstrike__over_60 = "YOUR_ACHIEVEMENT_AIRSTRIKE_OVER_60_ID"; // <GPGSID>
    public const string achievement_mixed__over_150 = "YOUR_ACHIEVEMENT_MIXED_OVER_150_ID"; // <GPGSID>
    public const string achievement_chaos__over_30 = "YOUR_ACHIEVEMENT_CHAOS_OVER_30_ID"; // <GPGSID>
    public const string achievement_airstrike__over_150 = "YOUR_ACHIEVEMENT_AIRSTRIKE_OVER_150_ID"; // <GPGSID>
    public const string achievement_first_launch = "YOUR_ACHIEVEMENT_FIRST_LAUNCH_ID"; // <GPGSID>
    /// <summary>
    /// Read by leaderboardButton for the chaos mode; mixed and airstrike use the constants further
    /// down.
    /// </summary>
    public const string leaderboard_chaos_highscore = "YOUR_LEADERBOARD_CHAOS_ID"; // <GPGSID>
    public const string achievement_mixed__over_60 = "YOUR_ACHIEVEMENT_MIXED_OVER_60_ID"; // <GPGSID>
    public const string achievement_airstrike__over_300 = "YOUR_ACHIEVEMENT_AIRSTRIKE_OVER_300_ID"; // <GPGSID>
    public const string achievement_airstrike__over_30 = "YOUR_ACHIEVEMENT_AIRSTRIKE_OVER_30_ID"; // <GPGSID>
    public const string leaderboard_mixed_highscore = "YOUR_LEADERBOARD_MIXED_ID"; // <GPGSID>
    public const string achievement_chaos__over_60 = "YOUR_ACHIEVEMENT_CHAOS_OVER_60_ID"; // <GPGSID>
    public const string achievement_chaos__over_300 = "YOUR_ACHIEVEMENT_CHAOS_OVER_300_ID"; // <GPGSID>
    public const string leaderboard_airstrike_leaderboard = "YOUR_LEADERBOARD_AIRSTRIKE_ID"; // <GPGSID>
    public const string achievement_mixed__over_300 = "YOUR_ACHIEVEMENT_MIXED_OVER_300_ID"; // <GPGSID>
    public const string achievement_mixed__over_30 = "YOUR_ACHIEVEMENT_MIXED_OVER_30_ID"; // <GPGSID>
    public const string achievement_chaos__over_150 = "YOUR_ACHIEVEMENT_CHAOS_OVER_150_ID"; // <GPGSID>
  }
}
