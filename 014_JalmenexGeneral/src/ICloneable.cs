/*
 * Generic clone contract, covariant in T, so clones widen to base types.
 */
namespace Jalmenex.General
{
    public interface ICloneable<out T>
    {
        T Clone();
    }
}
