/*
 * A stored control made of a type name and its property list; both default to empty instead of
 * null.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

internal sealed class ControlStoreModel
{
    public string Type { get; init; } = string.Empty;

    public IReadOnlyList<PropertyStoreModel> Properties { get; init; } = Array.Empty<PropertyStoreModel>();
}
