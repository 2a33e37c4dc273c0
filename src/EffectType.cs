/// <summary>
/// Effect kinds; only None, with value zero, is declared.
/// </summary>
public enum EffectType
{
    None = 0,
}
