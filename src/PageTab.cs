/// <summary>
/// Tabs of the profile screens; PageTab_Old keeps the tab already selected.
/// </summary>
public enum PageTab
{
    PageTab_Old,
    PageTab_Person,
    PageTab_Game,
    PageTab_Message,
    PageTab_Photo,
    PageTab_Charm,
}
