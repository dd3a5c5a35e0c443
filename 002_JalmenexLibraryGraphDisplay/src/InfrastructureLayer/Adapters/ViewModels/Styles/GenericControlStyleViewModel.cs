/*
 * Gives controls with no dedicated style a concrete ControlStyleViewModel. It adds no members, so
 * size, properties, lookups and modification tracking all come from the base.
 */
using System.Collections.Generic;
using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles
{
    /// <summary>
    /// Предоставляет свойства представления управляющего элемента по умолчанию.
    /// </summary>
    internal sealed class GenericControlStyleViewModel : ControlStyleViewModel
    {
        /// <summary>
        /// The base throws ArgumentNullException for null strings or properties, and leaves Width
        /// and Height at NaN when defaultSize is null.
        /// </summary>
        public GenericControlStyleViewModel(
            string controlType,
            string displayName,
            string description,
            string imageResourceName,
            Size? defaultSize,
            IReadOnlyList<StylePropertyViewModel> properties,
            bool isApplied)
            : base(controlType, displayName, description, imageResourceName, defaultSize, properties, isApplied)
        { }
    }
}
