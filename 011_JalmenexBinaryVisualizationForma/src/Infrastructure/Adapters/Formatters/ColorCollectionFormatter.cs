/*
 * Gathers the color groups held as property values on the controls of all given screens and wraps
 * them in one collection node of type 0xF0, with one child per group and no attributes. Controls
 * named IndicationModel are skipped unless their IndicatorType property is MultiColored. Each
 * group is formatted by the injected group formatter and registered with the entities manager
 * under its node's instance id, and the collection takes its id after all children.
 */
using JalmenexFormatTreePacker;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    internal sealed class ColorCollectionFormatter : IObjectFormatter<IEnumerable<IUserGraphicScreen>>
    {
        private readonly IObjectFormatter<IColorGroup> _colorGroupFormatter;
        private readonly ICommonVisualizationEntitiesManager _manager;
        private readonly IIdGenerator _generator;

        public ColorCollectionFormatter(
            IObjectFormatter<IColorGroup> colorGroupFormatter,
            ICommonVisualizationEntitiesManager manager,
            IIdGenerator generator)
        {
            _colorGroupFormatter = colorGroupFormatter ?? throw new ArgumentNullException(nameof(colorGroupFormatter));
            _manager = manager ?? throw new ArgumentNullException(nameof(manager));
            _generator = generator ?? throw new ArgumentNullException(nameof(generator));
        }

        public FormatObject MakeFormattedObject(IEnumerable<IUserGraphicScreen> screens)
        {
            // The control filter runs before properties are expanded, so a skipped indication
            // control contributes none of its color groups; OfType also drops null values.
            var colorGroups = screens
                .SelectMany(screen => screen.ControlElements)
                .Where(ShouldCollectColorGroups)
                .SelectMany(control => control.Properties)
                .Select(property => property.Value)
                .OfType<IColorGroup>()
                .ToList();

            var children = new List<FormatObject>();
            
            FormatColorGroups();
            
            return new FormatObject(
                children,
                new List<FormatAttribute>(),
                0xF0,
                _generator.GetNextId());
            
            void FormatColorGroups()
            {
                foreach (var colorGroup in colorGroups)
                {
                    var formatColorGroup = _colorGroupFormatter.MakeFormattedObject(colorGroup);
                    
                    _manager.AddVisualizationObjectsGroupWithId(colorGroup, formatColorGroup.InstanceId);
                    children.Add(formatColorGroup);
                }
            }
        }

        /// <summary>
        /// Example: an IndicationModel control whose IndicatorType is MultiColored is kept, one
        /// with another indicator type or no such property is dropped, and a control with any other
        /// name is kept.
        /// </summary>
        private static bool ShouldCollectColorGroups(IControl control)
        {
            return control.Name != IndicationControlName || IsMultiColorIndication(control);
        }

        private static bool IsMultiColorIndication(IControl control)
        {
            var indicatorTypeValue = control.Properties.FirstOrDefault(p => p.Name == IndicatorTypeName)?.Value;
            // The is test gives false for a null or non-IndicatorType value, so the unboxing cast
            // after it cannot throw; only the first property with that name is read.
            return indicatorTypeValue is IndicatorType && (IndicatorType)indicatorTypeValue == IndicatorType.MultiColored;
        }

        private const string IndicationControlName = "IndicationModel";
        private const string IndicatorTypeName = "IndicatorType";
    }
}
