namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Lets init-only setters compile on .NET Framework 4.8.
    /// </summary>
    internal static class IsExternalInit
    {
    }
}
