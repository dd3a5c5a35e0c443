/*
 * Lets a container record a builder element under an error category.
 */
namespace Jalmenex.Compiling
{
    public interface IContainerErrors
    {
        void AddElementWithError(IBuilder el, ClassError category);
    }
}
