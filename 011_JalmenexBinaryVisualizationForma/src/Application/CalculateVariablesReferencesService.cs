using Jalmenex.BinaryVisualizationFormat.Domain;
using System;
using System.Linq;

namespace Jalmenex.BinaryVisualizationFormat.Application
{
    /// <summary>
    /// Сервис подсчет привязок переменых.
    /// </summary>
    internal class CalculateVariablesReferencesService
    {
        private readonly IGraphicScreenRepository _graphicScreenRepository;

        public CalculateVariablesReferencesService(IGraphicScreenRepository graphicScreenRepository)
        {
            _graphicScreenRepository = graphicScreenRepository;
        }

        /// <summary>
        /// Вычисляет общую сумму привязок переменных у всех экранов (используеться при экспорте в формат визуализации).
        /// </summary>
        internal int CalculateAllReferences()
        {
            // Counts every binding, with duplicates, across all user screens.
            return _graphicScreenRepository.GetAllBindingVariables().Count();
        }

        internal CalculateVariableReferenceResult CalculateByScreenId(Guid screenUniqueId)
        {
            var variablesIds = _graphicScreenRepository.GetBindingVariablesByScreenId(screenUniqueId).ToList();
            // For example, bindings [a, a, b] give TotalSum 3 and SumWithoutDuplicate 2.
            return new CalculateVariableReferenceResult(variablesIds.Count, variablesIds.Distinct().Count());
        }
    }
}
