namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

/// <summary>
/// Модель хранения элемента меню.
/// </summary>
internal sealed class MenuElementStoreModel
{
    /// <summary>
    /// Действие на экране.
    /// </summary>
    public ScreenActionStoreModel ScreenAction { get; init; } = null!;

    /// <summary>
    /// Текст.
    /// </summary>
    public string Text { get; init; } = string.Empty;

    /// <summary>
    /// Переменная.
    /// </summary>
    public VariableValueStoreModel Variable { get; init; } = null!;
}
