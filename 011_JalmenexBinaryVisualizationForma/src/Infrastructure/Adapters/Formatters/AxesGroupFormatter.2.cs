/*
 * Turns one axes group into a format object with no attributes of its own and type code 245. Its
 * children are its axes, each formatted by the injected axis formatter in the order GetAxes
 * returns them.
 */
using System.Linq;
using JalmenexFormatTreePacker;
using System.Collections.Generic;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    internal class AxesGroupFormatter : IObjectFormatter<IAxesGroup>
    {
        public AxesGroupFormatter
        (
            IIdGenerator generator,
            IObjectFormatter<IAxis> axisFormatter
        )
        {
            _generator = generator;
            _axisFormatter = axisFormatter;
        }

        public FormatObject MakeFormattedObject(IAxesGroup valueToFormat)
        {
            // ToList runs the axis formatter for every axis before GetNextId is called, so child
            // ids are requested before the group's own id.
            return new FormatObject
            (
                valueToFormat.GetAxes()
                    .Select(_axisFormatter.MakeFormattedObject)
                    .ToList(),
                new List<FormatAttribute>(),
                245,
                _generator.GetNextId()
            );
        }

        private readonly IIdGenerator _generator;
        private readonly IObjectFormatter<IAxis> _axisFormatter;
    }
}
