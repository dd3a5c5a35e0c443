namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

/// <summary>
/// Состояние свойства для сериализации.
/// </summary>
internal sealed class ConstantOptionalVariableStateStoreModel : BasePropertyValueStoreModel
{
    /// <summary>
    /// Дескриптор типа.
    /// </summary>
    public override int Discriminator => 13;

    /// <summary>
    /// Постоянное значение.
    /// </summary>
    public float ConstantValue { get; init; }

    /// <summary>
    /// Состояние свойства.
    /// </summary>
    public VariableValueStoreModel? Variable { get; init; }
}
