/*
 * Formats a sequence of action groups into one ActionsCollection object and registers each
 * formatted group with the entities manager under its new instance id; group references later
 * resolve through that registration via GetVisualizationObjectsGroupId. Groups with no actions are
 * skipped entirely, so they are neither formatted nor registered.
 */
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.BinaryVisualizationFormat.Domain.Constants;
using Jalmenex.GraphicInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using JalmenexFormatTreePacker;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    internal class ActionsGroupsFormatter : IObjectFormatter<IEnumerable<IActionGroup>>
    {
        private readonly IObjectFormatter<IActionGroup> _groupsFormatter;
        private readonly IIdGenerator _idGenerator;
        private readonly ICommonVisualizationEntitiesManager _entitiesManager;

        public ActionsGroupsFormatter(IObjectFormatter<IActionGroup> groupsFormatter, IIdGenerator idGenerator, ICommonVisualizationEntitiesManager entitiesManager)
        {
            _groupsFormatter = groupsFormatter ?? throw new ArgumentNullException(nameof(groupsFormatter));
            _idGenerator = idGenerator ?? throw new ArgumentNullException(nameof(idGenerator));
            _entitiesManager = entitiesManager ?? throw new ArgumentNullException(nameof(entitiesManager));
        }

        #region Implementation of IObjectFormatter<out IFormatObject,in IEnumerable<IActionGroup>>

        public FormatObject MakeFormattedObject(IEnumerable<IActionGroup> valueToFormat)
        {
            var actionToFormat = valueToFormat ?? throw new ArgumentNullException(nameof(valueToFormat));
            // ToList runs the lazy iterator to the end, so every group is formatted and
            // registered, and draws its id, before the collection's own id is taken.
            return new FormatObject(ConvertAndRegisterGroups(actionToFormat).ToList(), new List<FormatAttribute>(), VisualObjectTypeId.ActionsCollection, _idGenerator.GetNextId());
        }

        #endregion

        IEnumerable<FormatObject> ConvertAndRegisterGroups(IEnumerable<IActionGroup> actionGroups)
        {
            foreach (var item in actionGroups.Where(a => a.Actions.Any()))
            {
                var formatObject = _groupsFormatter.MakeFormattedObject(item);
                // Registration needs the instance id, so it can only follow formatting; it happens
                // for each item as the iterator advances.
                _entitiesManager.AddVisualizationObjectsGroupWithId(item, formatObject.InstanceId);
                yield return formatObject;
            }
        }
    }
}
