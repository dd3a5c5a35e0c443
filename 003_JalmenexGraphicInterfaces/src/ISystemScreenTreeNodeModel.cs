namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Модель узла дерева - системный графический экран.
    /// </summary>
    public interface ISystemScreenTreeNodeModel : IEditableTreeNodeModel
    {

        /// <summary>
        /// Модель экрана.
        /// </summary>
        IGraphicScreen ScreenModel { get; }
    }
}
