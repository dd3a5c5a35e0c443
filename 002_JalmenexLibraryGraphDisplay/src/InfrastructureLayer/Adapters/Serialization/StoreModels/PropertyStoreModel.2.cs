/*
 * Stores one control property by name with its value and type. ControlStoreModelTranslator rejects
 * an entry missing either one when pasting.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels
{
    internal sealed class PropertyStoreModel
    {
        public string Name { get; init; } = string.Empty;
        public BasePropertyValueStoreModel? Value { get; init; }
        public BasePropertyValueStoreModel? PropertyType { get; init; }
    }
}
