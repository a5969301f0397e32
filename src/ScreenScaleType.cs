/// <summary>
/// Four screen scale modes, with None explicitly 0 and the rest 1 to 3.
/// </summary>
public enum ScreenScaleType
{
    None = 0,
    Center,
    Fit,
    Full
}
