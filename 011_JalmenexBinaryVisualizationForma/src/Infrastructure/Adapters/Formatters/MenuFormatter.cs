/*
 * Formats a menu string group as a container object with type code 253 and no attributes. It has
 * one child per menu element, each built in order by the injected element formatter.
 */
using System.Collections.Generic;
using System.Linq;
using JalmenexFormatTreePacker;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    internal sealed class MenuFormatter : IObjectFormatter<IMenuStringGroup>
    {
        public MenuFormatter
        (
            IObjectFormatter<IMenuElement> menuElementsFormatter,
            IIdGenerator generator
        )
        {
            _menuElementsFormatter = menuElementsFormatter;
            _generator = generator;
        }

        public FormatObject MakeFormattedObject(IMenuStringGroup valueToFormat)
        {
            // ToList builds every child before GetNextId runs, so the elements' ids are requested
            // before the group's id.
            return new FormatObject
            (
                valueToFormat.MenuElements
                    .Select(_menuElementsFormatter.MakeFormattedObject)
                    .ToList(),
                new List<FormatAttribute>(),
                253,
                _generator.GetNextId()
            );
        }

        private readonly IObjectFormatter<IMenuElement> _menuElementsFormatter;
        private readonly IIdGenerator _generator;
    }
}
