/*
 * Collects every axes group that appears as a property value on any control of any given screen
 * and turns them into one axes-collection node with one child per group. The injected group
 * formatter formats each group, and the group is then registered with the entities manager under
 * the instance id of its new node, so other code can map the group back to that id. The collection
 * node takes its own id only after every child has taken one.
 */
using JalmenexFormatTreePacker;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.BinaryVisualizationFormat.Domain.Constants;
using Jalmenex.GraphicInterfaces;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    internal sealed class AxesCollectionFormatter : IObjectFormatter<IEnumerable<IUserGraphicScreen>>
    {
        private readonly IObjectFormatter<IAxesGroup> _axesGroupFormatter;
        private readonly ICommonVisualizationEntitiesManager _manager;
        private readonly IIdGenerator _generator;

        public AxesCollectionFormatter(
            IObjectFormatter<IAxesGroup> axesGroupFormatter,
            ICommonVisualizationEntitiesManager manager,
            IIdGenerator generator)
        {
            _axesGroupFormatter = axesGroupFormatter;
            _manager = manager;
            _generator = generator;
        }

        public FormatObject MakeFormattedObject(IEnumerable<IUserGraphicScreen> screens)
        {
            // OfType drops values that are null or not axes groups; a group reachable from two
            // properties appears twice, so it is formatted and registered twice.
            var axesGroups = screens
                .SelectMany(screen => screen.ControlElements)
                .SelectMany(control => control.Properties)
                .Select(property => property.Value)
                .OfType<IAxesGroup>()
                .ToList();

            var children = new List<FormatObject>();
            
            FormatAxesGroups();
            
            return new FormatObject(
                children,
                new List<FormatAttribute>(),
                VisualObjectTypeId.AxesCollection,
                _generator.GetNextId());
            
            // Local function that fills the captured children list; it must run before the return
            // builds the node, or the collection would be empty.
            void FormatAxesGroups()
            {
                foreach (var axesGroup in axesGroups)
                {
                    var formatAxesGroup = _axesGroupFormatter.MakeFormattedObject(axesGroup);
                    
                    _manager.AddVisualizationObjectsGroupWithId(axesGroup, formatAxesGroup.InstanceId);
                    children.Add(formatAxesGroup);
                }
            }
        }
    }
}
