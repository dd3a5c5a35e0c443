/*
 * Returns a maximum value in whatever result type the caller asks for.
 */
namespace Jalmenex.ProgrammableRelay
{
    public interface IVariableValueRange
    {
        TResult GetMaximumValue<TResult>();
    }
}
