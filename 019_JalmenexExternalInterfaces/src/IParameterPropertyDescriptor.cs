/*
 * Exposes, read-only, the parameter that a property descriptor represents.
 */
namespace Jalmenex.ExternalInterfaces
{
    public interface IParameterPropertyDescriptor
    {
        IParameterInfo Parameter { get; }
      
    }
   
   
}
