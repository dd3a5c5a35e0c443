/*
 * Wraps a parameter group as a ParameterGroup FormatObject with no attributes. Its children are
 * the group's parameters, each formatted by ParameterFormatter with the same measuring-unit flag.
 */
using JalmenexFormatTreePacker;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.BinaryVisualizationFormat.Domain.Constants;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    internal sealed class ParameterGroupFormatter
    {
        private readonly IIdGenerator _generator;

        private readonly ParameterFormatter _parameterFormatter;

        public ParameterGroupFormatter(IIdGenerator generator, ParameterFormatter parameterFormatter)
        {
            _generator = generator;
            _parameterFormatter = parameterFormatter;
        }

        public FormatObject MakeFormattedObject(IParameterGroup valueToFormat, bool displayMeasuringUnit)
        {
            // ToList forces every parameter to be formatted, and so to draw its id, before the
            // group's own GetNextId call. The group's id therefore comes after all its children's
            // ids, and the children keep GetParameters order.
            return new FormatObject(valueToFormat.GetParameters()
                .Select(item => _parameterFormatter.MakeFormattedObject(item, displayMeasuringUnit)).ToList(),
                new List<FormatAttribute>(), VisualObjectTypeId.ParameterGroup, _generator.GetNextId());
        }
    }
}
