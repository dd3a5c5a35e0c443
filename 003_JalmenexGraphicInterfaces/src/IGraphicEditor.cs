namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Графический редактор.
    /// </summary>
    public interface IGraphicEditor
    {

        /// <summary>
        /// Графическое представление.
        /// </summary>
        object View { get; }

        /// <summary>
        /// Масштаб графического представления.
        /// </summary>
        double Scale { get; set; }

        /// <summary>
        /// Сбросить панель свойств.
        /// </summary>
        void ResetPropertyPanel();
    }
}
