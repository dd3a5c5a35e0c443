namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

/// <summary>
/// Модель хранения параметра.
/// </summary>
internal sealed class ParameterStoreModel
{
    /// <summary>
    /// Имя.
    /// </summary>
    public string Name { get; init; } = string.Empty;

    /// <summary>
    /// Переменная.
    /// </summary>
    public VariableValueStoreModel? Variable { get; init; }

    /// <summary>
    /// Количество символов.
    /// </summary>
    public int? CharactersCount { get; init; }

    /// <summary>
    /// Размерность.
    /// </summary>
    public string MeasuringUnit { get; init; } = string.Empty;

    /// <summary>
    /// Количество знаков после запятой.
    /// </summary>
    public int? DecimalPlaces { get; init; }

    /// <summary>
    /// Формат отображения.
    /// </summary>
    public int DisplayFormat { get; init; }

    /// <summary>
    /// Строки.
    /// </summary>
    public DynamicStringsValueStoreModel? StringList { get; init; }

    /// <summary>
    /// Видимость.
    /// </summary>
    public VariableValueStoreModel? Visibility { get; init; }
}
