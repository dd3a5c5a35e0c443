namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Пользовательский графический экран с цветом фона.
    /// </summary>
    public interface IGraphicalUserScreen : IUserGraphicScreen
    {

        /// <summary>
        /// Цвет фона экрана (ARGB).
        /// </summary>
        long BackgroundColor { get; set; }
    }
}
