namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Интерфейс предоставляющий доступ только для чтения ко всем элементам темы
    /// </summary>
    public interface IReadOnlyThemeManager
    {
        /// <summary>
        /// Получает тему приложения.
        /// </summary>
        IReadOnlyTheme CurrentTheme { get; }
    }
}
