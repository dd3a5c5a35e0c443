namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

/// <summary>
/// Модель хранения оси.
/// </summary>
internal sealed class AxisStoreModel
{
    /// <summary>
    /// Размер шрифта.
    /// </summary>
    public int FontSize { get; init; }

    /// <summary>
    /// Цвет.
    /// </summary>
    public long Color { get; init; }

    /// <summary>
    /// Толщина.
    /// </summary>
    public int Thickness { get; init; }

    /// <summary>
    /// Значение, показывающее, видима ли ось.
    /// </summary>
    public bool IsVisible { get; init; }

    /// <summary>
    /// Значение, показывающее, видимы ли мелкие насечки.
    /// </summary>
    public bool AreMinorTicksVisible { get; init; }

    /// <summary>
    /// Минимальное значение.
    /// </summary>
    public double MinValue { get; init; }

    /// <summary>
    /// Максимальное значение.
    /// </summary>
    public double MaxValue { get; init; }
}
