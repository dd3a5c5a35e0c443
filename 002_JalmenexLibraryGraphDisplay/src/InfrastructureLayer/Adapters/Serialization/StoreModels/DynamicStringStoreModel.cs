namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

/// <summary>
/// Модель хранения динамической строки.
/// </summary>
internal sealed class DynamicStringStoreModel
{
    /// <summary>
    /// Значение переменной.
    /// </summary>
    public uint VariableValue { get; init; }

    /// <summary>
    /// Значение.
    /// </summary>
    public string Value { get; init; } = string.Empty;
}
