using System;
using System.Collections.Generic;

namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Визуализация.
    /// </summary>
    public interface IVisualizationRoot
    {
        /// <summary>
        /// Пользовательские экраны.
        /// </summary>
        IEnumerable<IUserGraphicScreen> UserScreens { get; }

        /// <summary>
        /// Системные экраны.
        /// </summary>
        IEnumerable<IGraphicScreen> SystemScreens { get; }

        /// <summary>
        /// Узлы дерева пользовательских графических экранов.
        /// </summary>
        IEnumerable<IScreenTreeNodeModel> UserScreenNodes { get; }

        IEnumerable<IEditableTreeNodeModel> ScreenNodes { get; }

        /// <summary>
        /// Группы экранов.
        /// </summary>
        IEnumerable<ITreeNode> ScreenGroups { get; }

        /// <summary>
        /// Пользовательские цвета.
        /// </summary>
        IEnumerable<int> ColorEditorCustomColors { get; set; }

        /// <summary>
        /// Выбирает экран, содержащий контрол по его идентификатору.
        /// Используется для отмены удаления - т.к. сохраняется информация о экране (его Guid'е) и идентификатор контрола.
        /// </summary>
        /// <param name="controlId">Идентификатор контрола.</param>
        /// <returns>Модель экрана.</returns>
        IScreenTreeNodeModel GetScreenWithControl(Guid controlId);

        /// <summary>
        /// Выбирает экран по имени.
        /// </summary>
        /// <param name="screenName">Имя экрана.</param>
        /// <returns>Модель экрана.</returns>
        IUserGraphicScreen GetScreenByFullName(string screenName);

        /// <summary>
        /// Получает имя экрана по Guid'у.
        /// </summary>
        /// <param name="id">Id экрана.</param>
        /// <returns>Имя экрана.</returns>
        string GetScreenNameById(Guid id);

        /// <summary>
        /// Выбирает модель узла.
        /// </summary>
        /// <param name="id">Идентификатор.</param>
        /// <returns>Узел дерева.</returns>
        ITreeNode GetNodeById(Guid id);
    }
}
