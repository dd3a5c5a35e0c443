/*
 * Builder-side contract for setting the root visual object; BuilderFacade forwards it to its
 * generator.
 */
using Jalmenex.General.Interfaces;

namespace Jalmenex.ProgrammableRelay.Interfaces
{
    public interface IVisualBuilderFacade
    {
        void SetVisualRoot(IVisualObject visualObject);
    }
}
