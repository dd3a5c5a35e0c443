/*
 * Covariant contract with one DeepClone method returning a T.
 */
namespace Jalmenex.General
{
    public interface IDeepCloneable<out T>
    {
        T DeepClone();
    }
}
