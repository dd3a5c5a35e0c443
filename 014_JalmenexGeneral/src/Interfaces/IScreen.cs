/*
 * A screen exposes its control elements, its transitions and its own properties as sequences.
 */
using System.Collections.Generic;

namespace Jalmenex.General.Interfaces
{
    public interface IScreen
    {
        IEnumerable<IControlElement> GetControlElements();

        IEnumerable<IScreenTransition> GetTransitions();

        IEnumerable<IElementProperty> GetProperties();
    }
}
