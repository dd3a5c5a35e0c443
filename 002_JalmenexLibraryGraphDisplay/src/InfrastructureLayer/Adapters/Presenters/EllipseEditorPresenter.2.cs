/*
 * Specializes the equal-resize presenter for ellipses: auto-sizing applies only to the Internal
 * and External ellipse types, and EllipseData is named as the inner property to collapse.
 */
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Presenters
{
    public sealed class EllipseEditorPresenter : EqualResizeControlPresenter
    {
        private readonly PropertyEllipse? _ellipseDataProperty;

        internal EllipseEditorPresenter(
            VisualControlModel model,
            IEqualResizeControlService equalResizeControlService)
            : base(model, equalResizeControlService)
        {
            _ellipseDataProperty = model.GetProperty<PropertyEllipse>("EllipseData");
        }

        /// <summary>
        /// A model without EllipseData leaves the field null. The null-conditional result then
        /// matches neither type, so the control is not auto-sized.
        /// </summary>
        protected override bool IsAutoSized
            => _ellipseDataProperty?.Ellipse.Type is
                EllipseType.Internal
                or EllipseType.External;

        protected override void CollapseInnerProperties(VisualControlModel model)
        {
            model.CollapseProperty(model.GetProperty("EllipseData")!);
        }
    }
}
