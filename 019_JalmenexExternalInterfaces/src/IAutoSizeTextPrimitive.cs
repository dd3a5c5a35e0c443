/*
 * Exposes read-only text together with a System.Drawing StringFormat obtained through a method
 * rather than a property.
 */
using System.Drawing;


namespace Jalmenex.ExternalInterfaces;
public interface IAutoSizeTextPrimitive
{
    string Text { get; }

    StringFormat GetStringFormat();
}
