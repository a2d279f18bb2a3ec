/// <summary>
/// Shop display states for a character: can buy, no funds, not selected, selected.
/// </summary>
public enum MANSTATUS
{
    CANBUY,
    NOFUNDS,
    NOTSELECTED,
    SELECTED,
}
