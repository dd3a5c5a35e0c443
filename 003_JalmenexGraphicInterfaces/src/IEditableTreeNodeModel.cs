namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Модель узла дерева в редакторе.
    /// </summary>
    public interface IEditableTreeNodeModel : ITreeNode
    {
        /// <summary>
        /// Редактор графический.
        /// </summary>
        IGraphicEditor Editor { get; }
    }
}
