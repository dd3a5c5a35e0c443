/*
 * Converts property values to store models and back, with both typed as object, and offers
 * CanSerialize and CanDeserialize checks; visualizationRoot defaults to null.
 */
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.Persistency.Converters
{
    public interface IPropertySerializer
    {
        object Serialize(object propertyValue);

        object Deserialize(
            object propertyStoreModel, ScreenNamesMapper screenNamesMapper, IVisualizationRoot visualizationRoot = null);

        bool CanSerialize(object propertyValue);

        bool CanDeserialize(object propertyStoreModel);
    }
}
