namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

/// <summary>
/// Модель хранения значений списка параметров.
/// </summary>
internal sealed class ParametersValueStoreModel : BasePropertyValueStoreModel
{
    /// <summary>
    /// Дескриптор типа.
    /// </summary>
    public override int Discriminator => 11;

    /// <summary>
    /// Параметры.
    /// </summary>
    public IReadOnlyList<ParameterStoreModel> Parameters { get; init; } = Array.Empty<ParameterStoreModel>();
}
