/// <summary>
/// Holds string constants that name each achievement and the two leaderboards, so callers refer to
/// them by field rather than by literal. Because they are const, every value is copied into the
/// calling code at compile time, so changing one means rebuilding those callers. Fifteen
/// achievement fields come before the two leaderboard fields, and every value is distinct, so
/// lookups keyed on them cannot collide.
/// </summary>
public static class GIDS
{
    public const string achievement_apprentice = "ACHIEVEMENT_APPRENTICE_ID";
    public const string achievement_new_friend = "ACHIEVEMENT_NEW_FRIEND_ID";
    public const string achievement_collect_them_all = "ACHIEVEMENT_COLLECT_THEM_ALL_ID";
    public const string achievement_shopaholic = "ACHIEVEMENT_SHOPAHOLIC_ID";
    public const string achievement_blingbling = "ACHIEVEMENT_BLINGBLING_ID";
    public const string achievement_darwin_prize_winner = "ACHIEVEMENT_DARWIN_PRIZE_WINNER_ID";
    public const string achievement_wake_up = "ACHIEVEMENT_WAKE_UP_ID";
    public const string achievement_marathon = "ACHIEVEMENT_MARATHON_ID";
    public const string achievement_second_chance = "ACHIEVEMENT_SECOND_CHANCE_ID";
    public const string achievement_journeyman = "ACHIEVEMENT_JOURNEYMAN_ID";
    public const string achievement_jump_jump_jump = "ACHIEVEMENT_JUMP_JUMP_JUMP_ID";
    public const string achievement_master = "ACHIEVEMENT_MASTER_ID";
    public const string achievement_run = "ACHIEVEMENT_RUN_ID";
    public const string achievement_sprint = "ACHIEVEMENT_SPRINT_ID";
    public const string achievement_walk = "ACHIEVEMENT_WALK_ID";

    public const string leaderboard_score = "LEADERBOARD_SCORE_ID";
    public const string leaderboard_challenge = "LEADERBOARD_CHALLENGE_ID";

}
