/// <summary>
/// Facts about this build.
/// </summary>
public static class Build
{
    /// <summary>
    /// A master build skips the car delivery wait; this build is not one.
    /// </summary>
    public static readonly bool IsMasterVersion = false;
}
