/*
 * Pairs a string with an unsigned variable value as one entry of a dynamic string list.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels
{
    internal sealed class DynamicStringStoreModel
    {
        public uint VariableValue { get; init; }
        public string Value { get; init; } = string.Empty;
    }
}
