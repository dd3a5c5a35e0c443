/*
 * Fixes the sample text that a numeric variable editor style shows in the preview. Every
 * constructor argument goes unchanged to its base class.
 */
using System.Collections.Generic;
using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles
{
    /// <summary>
    /// Предоставляет свойства представления числового варьируемого редактора объекта.
    /// </summary>
    internal sealed class FloatIntegerEditorStyleViewModel : VariableEditorStyleViewModel
    {
        /// <summary>
        /// The sample string is a constant, so no style property value can change what the preview
        /// displays.
        /// </summary>
        private const string DefaultText = "-000.0";

        public FloatIntegerEditorStyleViewModel(
            string controlType,
            string displayName,
            string description,
            string imageResourceName,
            Size? defaultSize,
            IReadOnlyList<StylePropertyViewModel> properties,
            bool isApplied)
            : base(controlType, displayName, description, imageResourceName, defaultSize, properties, isApplied)
        { }

        /// <summary>
        /// Replaces the base text with the fixed sample on every read.
        /// </summary>
        public override string Text => DefaultText;
    }
}
