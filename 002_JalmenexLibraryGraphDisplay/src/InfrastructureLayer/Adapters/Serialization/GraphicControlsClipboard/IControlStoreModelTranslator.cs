/*
 * Converts a control model to its clipboard store model and back; only the restoring direction
 * needs an IVisualizationRoot.
 */
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.GraphicControlsClipboard
{
    internal interface IControlStoreModelTranslator
    {
        StoreModels.ControlStoreModel ToStoreModel(Jalmenex.LibraryGraphDisplay.Editors.ControlModel control);

        Jalmenex.LibraryGraphDisplay.Editors.ControlModel ToControlModel(StoreModels.ControlStoreModel control, IVisualizationRoot visualizationRoot);
    }
}
