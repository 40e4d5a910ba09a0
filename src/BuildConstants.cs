/*
 * Holds build metadata as compile-time constants: version string, release type, target platform,
 * architecture and distribution, each enum beside the constant that uses it.
 */
using System;

public static class BuildConstants
{
    public const string version = "1.0.1107.5120";

    public const ReleaseType releaseType = ReleaseType.Release;

    public enum ReleaseType
    {
        None = 0,
        Release,
    }

    public const Platform platform = Platform.PC;

    public enum Platform
    {
        None = 0,
        Linux,
        OSX,
        PC
    }

    public const Architecture architecture = Architecture.Windows_x86;

    public enum Architecture
    {
        None = 0,
        Linux_Universal,
        OSX_Universal,
        Windows_x86,
        Windows_x64
    }

    public const Distribution distribution = Distribution.None;
    
    public enum Distribution
    {
        None = 0
    }

    /// <summary>
    /// Uses static readonly rather than const because C# cannot declare a DateTime constant; the
    /// value is built from a raw tick count.
    /// </summary>
    public static readonly DateTime buildDate = new DateTime(636513887961854440);

}
