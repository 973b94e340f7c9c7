/// <summary>
/// Two choices, Scaled (0) and Unscaled (1); Scaled is default.
/// </summary>
public enum TimeScaleEnum
{
    Scaled,
    Unscaled
}
