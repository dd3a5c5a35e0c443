using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelayGeneral.Interfaces;
using System.Collections.Generic;

namespace Jalmenex.Visualization.Helper
{
    /// <summary>
    /// Базовый фасад раскрывателя визуализации.
    /// </summary>
    public abstract class BaseVisualizationModuleFacade
    {
        #region Public Methods

        /// <summary>
        /// Возвращает требуемый объем памяти для визуализации.
        /// </summary>
        /// <param name="visualizationData">Синтезированный код визуализации.</param>
        /// <param name="constantData">Константные данные визуализации.</param>
        public abstract int GetVisualizationAllocatedSize(ICollection<byte> visualizationData, ICollection<byte> constantData);

        /// <summary>
        /// Анализирует визуализацию.
        /// </summary>
        /// <param name="buildingFacade">Фасад сборщика файла проекта.?</param>
        /// <returns>Визуальный объект.</returns>
        public abstract IVisualObject AnalizeVisualization(IBuilderFacade buildingFacade);

        /// <summary>
        /// Возвращает дерево описаний узлов визуализации.
        /// </summary>
        public abstract IVisualizationTree GetVisualizationTree();

        /// <summary>
        /// Инициализирует модуль после десериализации.
        /// </summary>
        public virtual void InitializeAfterDeserialized()
        {
        }

        #endregion //Public Methods
    }
}
