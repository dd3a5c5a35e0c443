using System.Collections.Generic;

namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Модель узла дерева - графический экран.
    /// </summary>
    public interface IScreenTreeNodeModel : IEditableTreeNodeModel
    {

        /// <summary>
        /// Модель экрана.
        /// </summary>
        IUserGraphicScreen ScreenModel { get; }

        /// <summary>
        /// Переходы, в которые входит экран.
        /// </summary>
        IEnumerable<ITransition> ScreenTransitions { get; set; }
    }
}
