/*
 * Gathers every IAxesGroup found among the property values of all controls on the given screens
 * and formats each one through the injected group formatter. Each group is then recorded with the
 * shared entities manager under the instance id of its formatted object. The formatted groups
 * become the children of one container object with no attributes and type code 246. That
 * container's own id is drawn only after all children are built.
 */
using System.Collections.Generic;
using System.Linq;
using JalmenexFormatTreePacker;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    internal sealed class AxesCollectionFormatter : IObjectFormatter<IEnumerable<IUserGraphicScreen>>
    {
        private readonly IObjectFormatter<IAxesGroup> _axesGroupFormatter;
        private readonly ICommonVisualizationEntitiesManager _manager;
        private readonly IIdGenerator _generator;

        public AxesCollectionFormatter
        (
            IObjectFormatter<IAxesGroup> axesGroupFormatter,
            ICommonVisualizationEntitiesManager manager,
            IIdGenerator generator
        )
        {
            _axesGroupFormatter = axesGroupFormatter;
            _manager = manager;
            _generator = generator;
        }

        public FormatObject MakeFormattedObject(IEnumerable<IUserGraphicScreen> screens)
        {
            // ToList walks screens, controls and properties once, in order. A group held by two
            // properties appears twice, so it is formatted and registered twice.
            var axesGroups = screens
                .SelectMany(screen => screen.ControlElements)
                .SelectMany(control => control.Properties)
                .Select(property => property.Value)
                .OfType<IAxesGroup>()
                .ToList();
            var children = new List<FormatObject>();

            void FormatAxesGroups()
            {
                foreach (var axesGroup in axesGroups)
                {
                    var formattedAxesGroup = _axesGroupFormatter.MakeFormattedObject(axesGroup);
                    // Recording the instance id lets code that later asks the manager about this
                    // group object get the id of its formatted child.
                    _manager.AddVisualizationObjectsGroupWithId
                    (
                        axesGroup,
                        formattedAxesGroup.InstanceId
                    );
                    children.Add(formattedAxesGroup);
                }
            }

            FormatAxesGroups();

            return new FormatObject
            (
                children,
                new List<FormatAttribute>(),
                246,
                _generator.GetNextId()
            );
        }
    }
}
