namespace Jalmenex.General;

/// <summary>
/// Version comparison for 002's clipboard and project serializers and 016's clipboard tool.
/// </summary>
internal static class VersionExtensions
{
    /// <summary>
    /// Whether this version is older than the other one, by major and minor number.
    /// </summary>
    internal static bool IsLessByMajorMinor(this Version version, string other)
    {
        var otherVersion = Version.Parse(other);
        return version.Major < otherVersion.Major || version.Major == otherVersion.Major && version.Minor < otherVersion.Minor;
    }
}
