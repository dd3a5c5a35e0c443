using System.Windows.Controls;
using Jalmenex.General.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.Editors
{
    /// <summary>
    /// Represents view model. All user interface components have access to this object.
    /// </summary>
    public interface IVisualEditorViewModel: IDocumentContainerWithLibraryComponents, IDocumentContainer
    {
        /// <summary>
        /// Sets the zoom to the given value and returns the zoom actually applied.
        /// </summary>
        float Zoom(float value);

        float ZoomOut();

        float ZoomIn();
        
        float Scale {get;}

        ContentControl View { get; }

        /// <summary>
        /// Raised after Zoom, ZoomIn or ZoomOut changes Scale.
        /// </summary>
        void UpdateCommonValues();
        event System.EventHandler SelectionChanged;
        event System.EventHandler ScaleChanged;
    }
}
