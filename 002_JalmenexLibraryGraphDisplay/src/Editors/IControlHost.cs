using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.Editors
{
    /// <summary>
    /// Экран, на который добавляются и с которого удаляются элементы управления.
    /// </summary>
    public interface IControlHost
    {
        void AddControls(IEnumerable<IControl> controls);

        /// <summary>
        /// Возвращает элементы на их прежние места.
        /// </summary>
        void InsertControls(IEnumerable<ControlToIndex> controls);

        void DeleteControls(IEnumerable<IControl> controls);
    }
}
