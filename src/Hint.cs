/// <summary>
/// Keys shown by DisplayHint: Space goes with outlines, and E follows picking up the EMP device.
/// </summary>
public enum Hint
{
    Space = 0,
    E = 1,
}
