using System;
using System.Collections.Generic;
using System.Drawing;

namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Узел дерева.
    /// </summary>
    public interface ITreeNode
    {

        /// <summary>
        /// Идентификатор.
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Заголовок (видит пользователь).
        /// </summary>
        string Title { get; set; }

        /// <summary>
        /// Описание.
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Полный путь до экрана.
        /// </summary>
        string FullName { get; }

        /// <summary>
        /// Родитель.
        /// </summary>
        ITreeNode Parent { get; }

        /// <summary>
        /// Дети.
        /// </summary>
        IList<ITreeNode> Children { get; }

        /// <summary>
        /// Добавляет ребенка в конец списка.
        /// </summary>
        /// <param name="child">Ребенок.</param>
        void AddChild(ITreeNode child);

        /// <summary>
        /// Добавляет ребенка в определенную позицию.
        /// </summary>
        /// <param name="child">Ребенок.</param>
        /// <param name="position">Позиция.</param>
        void AddChild(ITreeNode child, int position);

        /// <summary>
        /// Метод, определяющий можно ли перенести в указанный узел в определенную позицию.
        /// </summary>
        /// <param name="newParent">Новый родитель.</param>
        /// <param name="position">Позиция.</param>
        /// <returns><c>true</c> - если можно, <c>false</c> - если нельзя.</returns>
        bool CanMoveTo(ITreeNode newParent, int position);

        /// <summary>
        /// Перемещает текущий узел в новое место.
        /// </summary>
        /// <param name="newParent">Новый родитель.</param>
        /// <param name="position">Позиция.</param>
        void MoveTo(ITreeNode newParent, int position);

        /// <summary>
        /// Изображение узла.
        /// </summary>
        Image Image { get; }
    }
}
