/*
 * For each control on the given screens, takes the first property value that is an IParameterGroup
 * together with the control's "Column3Visibility" flag, skipping controls with no group. Each pair
 * is formatted by the parameter group formatter and registered with the shared manager under the
 * formatted instance id. Each result is added as a child of one attribute-less collection object,
 * whose id is drawn last.
 */
using System.Collections.Generic;
using System.Linq;
using JalmenexFormatTreePacker;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.BinaryVisualizationFormat.Domain.Constants;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    internal sealed class ParameterCollectionFormatter : IObjectFormatter<IEnumerable<IUserGraphicScreen>>
    {
        private readonly ParameterGroupFormatter _parameterGroupFormatter;
        private readonly ICommonVisualizationEntitiesManager _manager;
        private readonly IIdGenerator _generator;

        public ParameterCollectionFormatter(
            ParameterGroupFormatter parameterGroupFormatter,
            ICommonVisualizationEntitiesManager manager,
            IIdGenerator generator)
        {
            _parameterGroupFormatter = parameterGroupFormatter;
            _manager = manager;
            _generator = generator;
        }

        public FormatObject MakeFormattedObject(IEnumerable<IUserGraphicScreen> screens)
        {
            var parameterGroups = new List<(IParameterGroup parameterGroup, bool column3Visibility)>();

            foreach (var control in screens.SelectMany(screen => screen.ControlElements))
            {
                // The properties are copied to an array because they are scanned twice, once for
                // the group and once for the flag.
                var properties = control.Properties.ToArray();

                var parameterGroup = properties
                    .Select(item => item.Value)
                    .OfType<IParameterGroup>()
                    .FirstOrDefault();

                // The flag is true only when a property named exactly "Column3Visibility" exists
                // and holds a boxed true. A missing property, a null value or a non-bool value
                // gives false.
                var column3Visibility = properties
                    .FirstOrDefault(item => item.Name.Equals("Column3Visibility"))
                    ?.Value is bool visibility
                    ? visibility
                    : false;

                if (parameterGroup != null)
                {
                    parameterGroups.Add((parameterGroup, column3Visibility));
                }
            }

            var children = new List<FormatObject>();

            void FormatParameterGroups()
            {
                foreach (var parameterGroup in parameterGroups)
                {
                    var formattedParameterGroup = _parameterGroupFormatter
                        .MakeFormattedObject(parameterGroup.parameterGroup, parameterGroup.column3Visibility);
                    // Registration ties the group object to its instance id so other formatters
                    // can ask the manager for it.
                    _manager.AddVisualizationObjectsGroupWithId
                    (
                        parameterGroup.parameterGroup,
                        formattedParameterGroup.InstanceId
                    );
                    children.Add(formattedParameterGroup);
                }
            }

            FormatParameterGroups();

            return new FormatObject
            (
                children,
                new List<FormatAttribute>(),
                VisualObjectTypeId.ParameterCollection,
                _generator.GetNextId()
            );
        }
    }
}
