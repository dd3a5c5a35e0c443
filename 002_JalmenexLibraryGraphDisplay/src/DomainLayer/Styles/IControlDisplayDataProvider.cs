/*
 * Looks up display data for a control type string: its display name, description, image resource
 * name, property display names and default size.
 */
using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Styles
{
    internal interface IControlDisplayDataProvider
    {
        string GetControlDisplayName(string controlType);

        string GetControlDescription(string controlType);

        string GetControlImageResourceName(string controlType);

        string GetPropertyDisplayName(string controlType, string propertyName);

        /// <summary>
        /// A null result means no default size is available for that control type.
        /// </summary>
        Size? GetControlDefaultSize(string controlType);
    }
}
