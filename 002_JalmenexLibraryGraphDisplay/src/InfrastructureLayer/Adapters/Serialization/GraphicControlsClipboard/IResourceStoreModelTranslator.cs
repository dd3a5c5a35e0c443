/*
 * Converts VisualizationResourceData to a BaseResourceStoreModel and back. Unlike the control and
 * property value translators, neither direction takes a visualization root.
 */
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects.Clipboard;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.GraphicControlsClipboard
{
    internal interface IResourceStoreModelTranslator
    {
        BaseResourceStoreModel ToStoreModel(VisualizationResourceData resourceData);

        VisualizationResourceData ToResourceData(BaseResourceStoreModel resourceStoreModel);
    }
}
