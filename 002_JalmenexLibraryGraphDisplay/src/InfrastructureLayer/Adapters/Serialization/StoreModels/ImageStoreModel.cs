namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

/// <summary>
/// Модель хранения изображения.
/// </summary>
internal sealed class ImageStoreModel : BaseResourceStoreModel
{
    /// <summary>
    /// Ширина.
    /// </summary>
    public int Width { get; init; }

    /// <summary>
    /// Высота.
    /// </summary>
    public int Height { get; init; }

    /// <inheritdoc />
    public override int Discriminator => 1;

    /// <summary>
    /// Данные изображения.
    /// </summary>
    public byte[] ImageBytes { get; init; } = Array.Empty<byte>();

    /// <summary>
    /// Путь к изображению.
    /// </summary>
    public string ImagePath { get; init; } = string.Empty;

    /// <summary>
    /// Хэш изображения.
    /// </summary>
    public string Hash { get; init; } = string.Empty;
}
