/*
 * Builds the collection node for a set of action groups. Each group is formatted by the group
 * formatter, and the instance id it received is recorded with the entities manager against that
 * group. The resulting node has no attributes and type id ActionCollectionId, 22. Its instance id
 * is drawn only after all groups are formatted, so the children's ids are taken first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using JalmenexFormatTreePacker;
using Jalmenex.FtVisualizationFormatAdapter.Interfaces;

namespace Jalmenex.FtVisualizationFormatAdapter.Formatters
{
    /// <summary>
    /// Предназначен для формирования узла коллекции действий.
    /// </summary>
    internal class ActionsGroupsFormatter : IObjectFormatter<IEnumerable<IActionGroup>>
    {
        private const int ActionCollectionId = 22;
        readonly IObjectFormatter<IActionGroup> _groupsFormatter;
        private readonly IIdGenerator _idGenerator;
        private readonly ICommonVisualizationEntitiesManager _entitiesManager;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ActionsGroupsFormatter"/>
        /// </summary>
        public ActionsGroupsFormatter(IObjectFormatter<IActionGroup> groupsFormatter,
            Interfaces.IIdGenerator idGenerator, ICommonVisualizationEntitiesManager entitiesManager)
        {
            _groupsFormatter = groupsFormatter ?? throw new ArgumentNullException(nameof(groupsFormatter));
            _idGenerator = idGenerator ?? throw new ArgumentNullException(nameof(idGenerator));
            _entitiesManager = entitiesManager ?? throw new ArgumentNullException(nameof(entitiesManager));
        }

        public FormatObject MakeFormattedObject(IEnumerable<IActionGroup> valueToFormat)
        {
            var transitionsToFormat = valueToFormat ?? throw new ArgumentNullException(nameof(valueToFormat));
            // ConvertAndRegisterGroups is lazy, so ToList is what runs it. Without ToList, nothing
            // would be formatted or registered until the children were read, and reading them
            // twice would format and register every group again.
            var childs = ConvertAndRegisterGroups(transitionsToFormat).ToList();
            return new FormatObject(childs, new List<FormatAttribute>(),
                ActionCollectionId, _idGenerator.GetUInt16Id());
        }

        /// <summary>
        /// Each group is formatted and registered in input order. Registration happens right after
        /// formatting, before the next group is touched. A group that appears twice is passed to
        /// both the formatter and the manager twice.
        /// </summary>
        IEnumerable<FormatObject> ConvertAndRegisterGroups(IEnumerable<IActionGroup> actionGroups)
        {
            foreach (var actionGroup in actionGroups)
            {
                var formatObjects = _groupsFormatter.MakeFormattedObject(actionGroup);
                _entitiesManager.AddActionGroupWithId(actionGroup, formatObjects.InstanceId);
                yield return formatObjects;
            }
        }
    }
}
