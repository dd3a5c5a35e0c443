namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

/// <summary>
/// Модель хранения значений переменной.
/// </summary>
internal sealed class VariableValueStoreModel : BasePropertyValueStoreModel
{
    /// <summary>
    /// Дескриптор типа.
    /// </summary>
    public override int Discriminator => 4;

    /// <summary>
    /// Идентификатор.
    /// </summary>
    public Guid Id { get; init; }

    /// <summary>
    /// Имя.
    /// </summary>
    public string Name { get; init; } = string.Empty;

    /// <summary>
    /// Тип значения.
    /// </summary>
    public string ValueType { get; init; } = string.Empty;

    /// <summary>
    /// Тип переменной.
    /// </summary>
    public string VariableType { get; init; } = string.Empty;
}
