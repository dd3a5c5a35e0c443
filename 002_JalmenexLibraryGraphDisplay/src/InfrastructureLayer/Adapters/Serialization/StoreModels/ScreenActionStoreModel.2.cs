/*
 * Describes an action naming two screens by full name, ScreenFullName and SourceScreenFullName,
 * tagged with action discriminator 1; both names default to empty.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels
{
    internal sealed class ScreenActionStoreModel : BaseActionStoreModel
    {
        public string ScreenFullName { get; init; } = string.Empty;
        public string SourceScreenFullName { get; init; } = string.Empty;

        public override int Discriminator => 1;
    }
}
