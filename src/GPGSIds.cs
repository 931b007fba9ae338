/// <summary>
/// The Play Games ids. These are placeholders: the real ones come from the game's Play Console.
/// </summary>
public static class GPGSIds
{
	public const string leaderboard_world_leaderboard = "placeholder_leaderboard_world";
	public const string achievement_yes_im_a_test_monkey = "placeholder_achievement_test_monkey";
	public const string achievement_5_achievements = "placeholder_achievement_5";
	public const string achievement_15_achievements = "placeholder_achievement_15";
	public const string achievement_25_achievements = "placeholder_achievement_25";
	public const string achievement_45_achievements = "placeholder_achievement_45";
	public const string achievement_60_achievements = "placeholder_achievement_60";
	public const string achievement_80_achievements = "placeholder_achievement_80";
	public const string achievement_100_achievements = "placeholder_achievement_100";
	public const string achievement_120_achievements = "placeholder_achievement_120";
	public const string achievement_150_achievements = "placeholder_achievement_150";
}
