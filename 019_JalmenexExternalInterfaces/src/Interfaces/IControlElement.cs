/*
 * A visualization item that is also selectable, listing its element properties and checking a
 * value in place (passed by ref) with a supplied validator.
 */
using System.Collections.Generic;

namespace Jalmenex.ExternalInterfaces.Interfaces;
public interface IControlElement : IVisualizationItem, ISelectableElement
{
    IEnumerable<IElementProperty> GetElementProperties();

    void VerifyValue(ref object value, IPropertyValidator validator);
}
