/*
 * Merges two formatter results into one collection node. The screens go to the transitions
 * formatter, and every IActionGroup found among the property values of the screens' interactive
 * elements goes to the actions formatter. Both results must share a type id. The new node lists
 * the transitions children first, then the action group children, and keeps the transitions node's
 * type and instance id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using JalmenexFormatTreePacker;

namespace Jalmenex.FtVisualizationFormatAdapter.Formatters
{
    /// <summary>
    /// Предназначен для формирования узла коллекции действий.
    /// </summary>
    internal class ActionsCollectionFormatter : IObjectFormatter<IEnumerable<IGraphicScreen>>
    {
        private readonly IObjectFormatter<IEnumerable<IGraphicScreen>> _transitionsFormatter;
        private readonly IObjectFormatter<IEnumerable<IActionGroup>> _actionsFormatter;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ActionsCollectionFormatter"/>
        /// </summary>
        public ActionsCollectionFormatter(IObjectFormatter<IEnumerable<IGraphicScreen>> transitionsFormatter, IObjectFormatter<IEnumerable<IActionGroup>> actionsFormatter)
        {
            _transitionsFormatter = transitionsFormatter ?? throw new ArgumentNullException(nameof(transitionsFormatter));
            _actionsFormatter = actionsFormatter ?? throw new ArgumentNullException(nameof(actionsFormatter));
        }

        public FormatObject MakeFormattedObject(IEnumerable<IGraphicScreen> valueToFormat)
        {
            // The screens are materialized once because both the transitions formatter and the
            // action query below enumerate them. A null argument fails here with
            // ArgumentNullException.
            var screens = valueToFormat.ToList();
            var transitionsGroup = _transitionsFormatter.MakeFormattedObject(screens);
            // This query is lazy, so the actions formatter is what enumerates it.
            var actions = screens.SelectMany(s => s.InteractiveElements).SelectMany(c => c.Properties).Select(p => p.Value).OfType<IActionGroup>();
            var actionsGoup = _actionsFormatter.MakeFormattedObject(actions);

            // The merged node carries a single type id, so two groups of different kinds cannot be
            // combined into it.
            if (transitionsGroup.TypeId != actionsGoup.TypeId)
            {
                throw new InvalidOperationException();
            }

            // Only the children of the actions node are kept; its own instance id and attributes
            // are dropped, and the merged node has no attributes.
            return new FormatObject(transitionsGroup.ChildFormatObjects.Concat(actionsGoup.ChildFormatObjects).ToList(),
                new List<FormatAttribute>(0), transitionsGroup.TypeId, transitionsGroup.InstanceId);
        }
    }
}
