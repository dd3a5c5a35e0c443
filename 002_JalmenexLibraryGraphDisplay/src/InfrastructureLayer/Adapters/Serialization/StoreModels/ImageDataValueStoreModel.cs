namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

/// <summary>
/// Модель хранения данных изображения.
/// </summary>
internal sealed class ImageDataValueStoreModel : BasePropertyValueStoreModel
{
    /// <summary>
    /// Дескриптор типа.
    /// </summary>
    public override int Discriminator => 3;

    /// <summary>
    /// Путь к изображению.
    /// </summary>
    public string? ImagePath { get; init; }

    /// <summary>
    /// Хэш изображения.
    /// </summary>
    public string? ImageHash { get; init; }

    /// <summary>
    /// Ширина изображения.
    /// </summary>
    public int ImageWidth { get; init; }

    /// <summary>
    /// Высота изображения.
    /// </summary>
    public int ImageHeight { get; init; }
}
