namespace Microsoft.CodeAnalysis
{
    /// <summary>
    /// DON'T use this class in your code!
    /// </summary>
    sealed class EmbeddedAttribute : System.Attribute
    {
        /// <summary>
        /// Construct EmbeddedAttribute.
        /// </summary>
        public EmbeddedAttribute()
        {      
        }
    }
}
