/// <summary>
/// UI effects named in code rather than by their table id; the value is the effect id.
/// </summary>
public enum UIEffectType
{
    UIEffectType_SwitchOK = 5006,
}
