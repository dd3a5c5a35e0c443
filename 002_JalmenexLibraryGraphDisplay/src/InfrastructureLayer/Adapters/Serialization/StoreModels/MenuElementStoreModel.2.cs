/*
 * Describes one menu entry by its text, with an optional screen action and an optional variable
 * that may each be null.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels
{
    internal sealed class MenuElementStoreModel
    {
        public string Text { get; init; } = string.Empty;
        public ScreenActionStoreModel? ScreenAction { get; init; }
        public VariableValueStoreModel? Variable { get; init; }
    }
}
