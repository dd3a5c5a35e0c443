/*
 * A named property of an element with a readable and writable value.
 */
using Jalmenex.General.Interfaces;

namespace Jalmenex.General.Interfaces
{
    public interface IElementProperty
    {
        object Value { get; set; }

        string Name { get; }
    }
}
