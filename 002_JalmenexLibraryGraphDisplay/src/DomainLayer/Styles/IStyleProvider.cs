/*
 * Produces the collection of control styles.
 */
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Styles
{
    public interface IStyleProvider
    {
        IReadOnlyCollection<ControlStyle> CreateControlStyles();
    }
}
