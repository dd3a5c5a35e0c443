/*
 * Base for editors that keep width and height tied together when a subclass says so. The width and
 * height handlers call the resize service only while IsAutoSized is true. The service is given the
 * changed side, the dependent side and both coordinate properties. The constructor calls the
 * virtual CollapseInnerProperties, which runs before any derived constructor body.
 */
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Presenters
{
    public abstract class EqualResizeControlPresenter
    {
        private readonly IEqualResizeControlService _equalResizeControlService;
        private readonly BasePropertyElement _widthProperty;
        private readonly BasePropertyElement _heightProperty;
        private readonly BasePropertyElement _coordinateXProperty;
        private readonly BasePropertyElement _coordinateYProperty;
        /// <summary>
        /// Evaluated on every size change, so a change of shape type takes effect on the next
        /// resize.
        /// </summary>
        protected abstract bool IsAutoSized { get; }

        internal EqualResizeControlPresenter(VisualControlModel model, IEqualResizeControlService equalResizeControlService)
        {
            _equalResizeControlService = equalResizeControlService;
            _widthProperty = model.GetProperty("Width");
            _heightProperty = model.GetProperty("Height");
            _coordinateXProperty = model.GetProperty("CoordinateX");
            _coordinateYProperty = model.GetProperty("CoordinateY");
            // Any override runs while the fields of the derived class are still unassigned. An
            // override must therefore work only from the model it is given.
            CollapseInnerProperties(model);
        }

        internal void OnWidthValueChanged(object sender, PropertyValueEventArgs e) => HandleSizeChanged(_widthProperty, _heightProperty);
        internal void OnHeightValueChanged(object sender, PropertyValueEventArgs e) => HandleSizeChanged(_heightProperty, _widthProperty);

        private void HandleSizeChanged(BasePropertyElement changedSide, BasePropertyElement dependedSide)
        {
            if (!IsAutoSized)
            {
                return;
            }


            _equalResizeControlService.AutoSize(changedSide, dependedSide, _coordinateXProperty, _coordinateYProperty);
        }

        /// <summary>
        /// By default nothing is collapsed. Subclasses override this to hide properties of their
        /// own.
        /// </summary>
        protected virtual void CollapseInnerProperties(VisualControlModel model)
        {

        }
    }
}
