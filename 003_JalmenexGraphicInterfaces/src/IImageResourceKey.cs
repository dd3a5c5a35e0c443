namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Ключ к изображению в ресурсах.
    /// </summary>
    public interface IImageResourceKey
    {

        /// <summary>
        /// Хэш изображения который является ключем.
        /// </summary>
        string ImageHash { get; }
    }
}
