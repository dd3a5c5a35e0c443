/*
 * Pairs a formatted visualization graph with the variable records collected for it, as returned by
 * IVisualizationFormatter.MakeFormattedObject.
 */
using JalmenexFormatTreePacker;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.BinaryVisualizationFormat.Application.BoundaryObjects
{
    internal sealed class FormatVisualizationResult
    {
        public FormatObject FormattedVisualizationGraph { get; }
        public IReadOnlyList<VisualizationVariableData> VariablesData { get; }

        public FormatVisualizationResult(FormatObject formattedVisualizationGraph, IEnumerable<VisualizationVariableData> variablesData)
        {
            FormattedVisualizationGraph = formattedVisualizationGraph;
            // ToList builds a new list, so later changes to the source sequence do not reach
            // VariablesData; a null sequence throws.
            VariablesData = variablesData.ToList();
        }
    }
}
