namespace Jalmenex.General
{
    /// <summary>
    /// Дескриптор с прицепленным параметром 
    /// </summary>
    public interface IParameterPropertyDescriptor
    {
        /// <summary>
        /// The parameter this property descriptor is attached to.
        /// </summary>
        IParameterInfo Parameter { get; }
    }
}
