/// <summary>
/// Four scaling modes whose declaration order gives them values 0 to 3.
/// </summary>
public enum Scaling
{
    PixelPerfect,
    FixedSize,
    FixedSizeOnMobiles,
    FixedSizeofWidth
}
