/*
 * A rule that says whether it applies to a control's property and, if it does, produces the value
 * to set.
 */
using Jalmenex.LibraryGraphDisplay.Editors;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Styles
{
    public interface IStylePropertyRule
    {
        bool CanApply(ControlModel control, string propertyName);

        object Apply(ControlModel control, string propertyName, object value);
    }
}
