/*
 * Fixes the sample text that an IP address editor style shows in the preview. Every constructor
 * argument goes unchanged to its base class.
 */
using System.Collections.Generic;
using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles
{
    /// <summary>
    ///  Предоставляет свойства представления IP-адреса объекта в предварительном просмотре.
    /// </summary>
    internal sealed class IpStyleViewModel : VariableEditorStyleViewModel
    {
        /// <summary>
        /// The sample uses four dotted three-digit groups and does not depend on any style
        /// property.
        /// </summary>
        private const string DefaultText = "000.000.000.000";

        public IpStyleViewModel(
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
        /// Returns the same constant on every read, so editing style properties never alters this
        /// preview text.
        /// </summary>
        public override string Text => DefaultText;
    }
}
