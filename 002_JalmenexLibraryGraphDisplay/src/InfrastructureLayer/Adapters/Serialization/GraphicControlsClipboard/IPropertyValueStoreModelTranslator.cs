/*
 * Converts a property value, typed only as object, to a BasePropertyValueStoreModel and back; only
 * restoring needs an IVisualizationRoot.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.GraphicControlsClipboard
{
    internal interface IPropertyValueStoreModelTranslator
    {
        BasePropertyValueStoreModel ToStoreModel(object value);

        object ToModel(BasePropertyValueStoreModel value, IVisualizationRoot visualizationRoot);
    }
}
