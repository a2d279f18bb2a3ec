/// <summary>
/// Kinds of challenge goal: per-run counts and lifetime totals.
/// </summary>
public enum CHALLENGE
{
    COINS,
    DISTANCE,
    JUMPS,
    PLAYS,
    TOTALCOINS,
    TOTALJUMP,
    TOTALDISTANCE
}
