namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

/// <summary>
/// Модель хранения тренда.
/// </summary>
internal sealed class TrendStoreModel
{
    /// <summary>
    /// Переменная.
    /// </summary>
    public VariableValueStoreModel Variable { get; init; } = null!;

    /// <summary>
    /// Цвет линии.
    /// </summary>
    public long LineColor { get; init; }

    /// <summary>
    /// Толщина линии.
    /// </summary>
    public int LineThickness { get; init; }

    /// <summary>
    /// Переменная видимости.
    /// </summary>
    public VariableValueStoreModel? VisibilityVariable { get; init; }
}
