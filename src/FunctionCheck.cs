/// <summary>
/// Tells FocusMgr whether a badge should show.
/// </summary>
public delegate bool FunctionCheck();
