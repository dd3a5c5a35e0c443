/*
 * Collects the transition groups of all given screens into one FormatObject of type 22 with no
 * attributes. For each screen, only transitions of type ITransitionByVariable are kept, and
 * screens left with none are skipped. Each remaining screen's transitions are formatted into a
 * group, and that group's instance id is recorded in the manager against the screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.GraphicInterfaces;
using JalmenexFormatTreePacker;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    internal class ScreensTransitionsGroupFormatter : IObjectFormatter<IEnumerable<IUserGraphicScreen>>
    {
        private const byte ScreenTransitionCollectionTypeId = 22;
        private readonly IIdGenerator _idGenerator;
        private readonly ICommonVisualizationEntitiesManager _manager;
        private readonly IObjectFormatter<IEnumerable<ITransitionByVariable>> _groupsFormatter;

        /// <summary>
        /// Initialize a new <see cref="ScreensTransitionsGroupFormatter"/> instance.
        /// </summary>
        public ScreensTransitionsGroupFormatter(IIdGenerator idGenerator,
            ICommonVisualizationEntitiesManager manager,
            IObjectFormatter<IEnumerable<ITransitionByVariable>> groupsFormatte)
        {
            _idGenerator = idGenerator ?? throw new ArgumentNullException(nameof(idGenerator));
            _manager = manager ?? throw new ArgumentNullException(nameof(manager));
            _groupsFormatter =
                groupsFormatte ?? throw new ArgumentNullException(nameof(groupsFormatte));
        }

        /// <inheritdoc />
        public FormatObject MakeFormattedObject(IEnumerable<IUserGraphicScreen> valueToFormat)
        {
            List<FormatObject> transitionFormatObjects = new();
            foreach (IUserGraphicScreen graphicScreen in valueToFormat)
            {
                // OfType drops transitions that are not ITransitionByVariable, so a screen with
                // only other kinds of transition produces no group and no manager entry.
                List<ITransitionByVariable> variableTransitions = graphicScreen.Transitions
                    .OfType<ITransitionByVariable>().ToList();

                if (variableTransitions.Any() is false)
                {
                    continue;
                }

                FormatObject formatObject = _groupsFormatter.MakeFormattedObject(variableTransitions);
                transitionFormatObjects.Add(formatObject);
                // Records the group's id for this screen in the manager, so this method changes
                // the manager's state as well as returning the tree.
                _manager.AddIdForScreensTransitions(graphicScreen, formatObject.InstanceId);
            }

            // The collection's id is drawn after all groups are built; with no qualifying screens,
            // the collection has no children.
            return new FormatObject(transitionFormatObjects,
                     new List<FormatAttribute>(0),
                     ScreenTransitionCollectionTypeId,
                     _idGenerator.GetNextId());
        }
    }
}
