/*
 * Makes ellipse width and height follow each other only when the ellipse type is circle or square,
 * and hides the ellipse data property in the editor.
 */
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Presenters
{
    public sealed class EllipseEditorPresenter : EqualResizeControlPresenter
    {
        private readonly PropertyEllipse _ellipseDataProperty;

        internal EllipseEditorPresenter(VisualControlModel model, IEqualResizeControlService equalResizeControlService)
            : base(model, equalResizeControlService)
        {
            _ellipseDataProperty = model.GetProperty<PropertyEllipse>("EllipseData");
        }

        /// <summary>
        /// When the property lookup returned null, the whole expression is null, the pattern fails,
        /// and the ellipse is not auto-sized.
        /// </summary>
        protected override bool IsAutoSized => _ellipseDataProperty?.Ellipse.Type is DomainLayer.Enums.EllipseType.Circle or DomainLayer.Enums.EllipseType.Square;
        /// <summary>
        /// The base constructor runs this before the derived constructor body assigns the ellipse
        /// field, so the property is looked up from the model parameter instead of the field.
        /// </summary>
        protected override void CollapseInnerProperties(VisualControlModel model)
        {
            model.CollapseProperty(model.GetProperty("EllipseData"));
        }
    }
}
