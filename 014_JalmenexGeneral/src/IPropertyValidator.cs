namespace Jalmenex.General
{
    /// <summary>
    /// Specifies common behaviors that are used by all property validators.
    /// </summary>
    public interface IPropertyValidator
    {
        /// <summary>
        /// May replace value through ref; parent is the owning control element.
        /// </summary>
        void Validate(ref object value, IControlElement parent);
    }
}
