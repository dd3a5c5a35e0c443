namespace Microsoft.CodeAnalysis
{
    using System;

    /// <summary>
    /// Indicates the attributed type is to be embedded in consuming assemblies.
    /// </summary>
    internal sealed class EmbeddedAttribute : System.Attribute
    {
    }
}
