using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Reports the achievements and leaderboards of GIDS to the active social platform.
/// </summary>
public static class SocialProvider
{
    // Distances of a single run for the walk, run and sprint achievements; sprint is the best-run
    // total that unlocks SMOKY.
    const float WALK_DISTANCE = 500f;
    const float RUN_DISTANCE = 1000f;
    const float SPRINT_DISTANCE = 2000f;
    // Total plays for the apprentice, journeyman and master achievements; master is the plays
    // total that unlocks ELECTRO.
    const int APPRENTICE_PLAYS = 10;
    const int JOURNEYMAN_PLAYS = 100;
    const int MASTER_PLAYS = 300;
    // Crystal balance for the bling-bling achievement.
    const int BLING_BALANCE = 1000;

    static float lastDistance;

    public static void Activate()
    {
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate((success) => {
            Debug.Log("Sign-in: " + success);
        });
    }

    public static void ShowAchivements()
    {
        Social.ShowAchievementsUI();
    }

    public static void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }

    public static void ReportScore(float distance)
    {
        Social.ReportScore((long)distance, GIDS.leaderboard_score, (success) => {
            Debug.Log("Report score: " + success);
        });
    }

    /// <summary>
    /// Reports each distance achievement once, when the run's distance first reaches it.
    /// </summary>
    public static void ReportRunAchivements(float distance)
    {
        if (distance < lastDistance)
        {
            lastDistance = 0f;
        }
        ReportOnReach(distance, WALK_DISTANCE, GIDS.achievement_walk);
        ReportOnReach(distance, RUN_DISTANCE, GIDS.achievement_run);
        ReportOnReach(distance, SPRINT_DISTANCE, GIDS.achievement_sprint);
        lastDistance = distance;
    }

    static void ReportOnReach(float distance, float goal, string id)
    {
        if (lastDistance < goal && distance >= goal)
        {
            Report(id);
        }
    }

    /// <summary>
    /// Every start reports the wake-up achievement; the plays achievements follow the saved plays total.
    /// </summary>
    public static void ReportGameStartAchivements()
    {
        Report(GIDS.achievement_wake_up);
        int plays = ScoreManager.TotalPlays();
        if (plays >= APPRENTICE_PLAYS)
            Report(GIDS.achievement_apprentice);
        if (plays >= JOURNEYMAN_PLAYS)
            Report(GIDS.achievement_journeyman);
        if (plays >= MASTER_PLAYS)
            Report(GIDS.achievement_master);
    }

    public static void ReportJumpJump()
    {
        Report(GIDS.achievement_jump_jump_jump);
    }

    public static void ReportBling(int balance)
    {
        if (balance >= BLING_BALANCE)
            Report(GIDS.achievement_blingbling);
    }

    public static void ReportSecondChance()
    {
        Report(GIDS.achievement_second_chance);
    }

    public static void ReportDarwinPrize()
    {
        Report(GIDS.achievement_darwin_prize_winner);
    }

    public static void ReportMaraphoneAchivement()
    {
        Report(GIDS.achievement_marathon);
    }

    public static void ReportNewFriend()
    {
        Report(GIDS.achievement_new_friend);
    }

    public static void ReportShopaholic()
    {
        Report(GIDS.achievement_shopaholic);
    }

    public static void ReportCollectAll()
    {
        Report(GIDS.achievement_collect_them_all);
    }

    static void Report(string id)
    {
        Social.ReportProgress(id, 100.0, (success) => {
            Debug.Log("Report " + id + ": " + success);
        });
    }
}
