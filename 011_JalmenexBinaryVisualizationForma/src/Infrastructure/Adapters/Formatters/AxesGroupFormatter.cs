/*
 * Builds one axes-group node with no attributes and one child per axis from GetAxes, in that
 * order, each made by the injected axis formatter.
 */
using JalmenexFormatTreePacker;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.BinaryVisualizationFormat.Domain.Constants;
using Jalmenex.GraphicInterfaces;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    internal class AxesGroupFormatter : IObjectFormatter<IAxesGroup>
    {
        private readonly IIdGenerator _generator;
        private readonly IObjectFormatter<IAxis> _axisFormatter;

        public AxesGroupFormatter(
            IIdGenerator generator,
            IObjectFormatter<IAxis> axisFormatter)
        {
            _generator = generator;
            _axisFormatter = axisFormatter;
        }

        public FormatObject MakeFormattedObject(IAxesGroup valueToFormat)
        {
            var axesChildren = valueToFormat.GetAxes()
                .Select(_axisFormatter.MakeFormattedObject)
                .ToList();
           
            // The children are formatted before GetNextId is called here, so every axis node takes
            // its id before the group does.
            return new FormatObject(
                axesChildren,
                new List<FormatAttribute>(),
                VisualObjectTypeId.AxesGroup,
                _generator.GetNextId());
        }
    }
}
