/*
 * Describes one trend line: its variable, a colour held as a long, a line thickness and an
 * optional visibility variable.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels
{
    internal sealed class TrendStoreModel
    {
        public VariableValueStoreModel? Variable { get; init; }
        public long LineColor { get; init; }
        public int LineThickness { get; init; }
        public VariableValueStoreModel? VisibilityVariable { get; init; }
    }
}
