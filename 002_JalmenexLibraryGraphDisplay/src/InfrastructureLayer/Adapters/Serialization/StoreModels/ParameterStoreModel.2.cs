/*
 * Describes one shown parameter: its variable, name, measuring unit, a display format code and an
 * optional string list and visibility variable. A null CharactersCount or DecimalPlaces means no
 * value was stored.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels
{
    internal sealed class ParameterStoreModel
    {
        public VariableValueStoreModel? Variable { get; init; }
        public string Name { get; init; } = string.Empty;
        public string MeasuringUnit { get; init; } = string.Empty;
        public int? CharactersCount { get; init; }
        public int? DecimalPlaces { get; init; }
        public int DisplayFormat { get; init; }
        public DynamicStringsValueStoreModel? StringList { get; init; }
        public VariableValueStoreModel? Visibility { get; init; }
    }
}
