namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

/// <summary>
/// Модель хранения цвета.
/// </summary>
internal sealed class DynamicColorStoreModel
{
    /// <summary>
    /// Значение переменной.
    /// </summary>
    public uint VariableValue { get; init; }

    /// <summary>
    /// Динамический цвет.
    /// </summary>
    public long Color { get; init; }
}
