/*
 * Builds a color-group node with no attributes and one child per entry in Colors, in order, each
 * made by the injected dynamic-color formatter; the children take their ids from the generator
 * before the group node does.
 */
using JalmenexFormatTreePacker;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.GraphicInterfaces;
using System.Linq;
using System.Collections.Generic;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    internal sealed class ColorGroupFormatter : IObjectFormatter<IColorGroup>
    {
        private readonly IIdGenerator _generator;
        private readonly IObjectFormatter<IDynamicColor> _dynamicColorFormatter;
        
        public ColorGroupFormatter(
            IIdGenerator generator,
            IObjectFormatter<IDynamicColor> dynamicColorFormatter)
        {
            _generator = generator;
            _dynamicColorFormatter = dynamicColorFormatter;
        }
        
        public FormatObject MakeFormattedObject(IColorGroup valueToFormat)
        {
            // An empty Colors sequence yields a group node with no children.
            var colorChildren = valueToFormat.Colors
                .Select(_dynamicColorFormatter.MakeFormattedObject)
                .ToList();
           
            return new FormatObject(
                colorChildren,
                new List<FormatAttribute>(),
                0xEF,
                _generator.GetNextId());
        }
    }
}
