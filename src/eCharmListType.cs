/// <summary>
/// The charm rankings: this week's and last week's.
/// </summary>
public enum eCharmListType
{
    eCharmListType_ThisWeek,
    eCharmListType_LastWeek,
}
