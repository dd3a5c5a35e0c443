namespace System.Diagnostics.CodeAnalysis
{
    /// <summary>
    /// The nullable attribute that .NET Framework 4.8 lacks: the result is not null when the named
    /// parameter is not null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.ReturnValue, AllowMultiple = true)]
    internal sealed class NotNullIfNotNullAttribute(string parameterName) : Attribute
    {
        public string ParameterName { get; } = parameterName;
    }
}
