/*
 * A property value tagged with discriminator 7 that holds an ordered list of actions; the list
 * defaults to empty instead of null.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

internal sealed class ActionGroupValueStoreModel : BasePropertyValueStoreModel
{
    public override int Discriminator => 7;

    public IReadOnlyList<BaseActionStoreModel> Actions { get; init; } = Array.Empty<BaseActionStoreModel>();
}
