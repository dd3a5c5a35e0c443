/*
 * Builds one actions collection from a set of screens by merging the output of two formatters:
 * transitions derived from the screens themselves, and action groups found in the properties of
 * the screens' interactive elements. Transition children come first, then action-group children,
 * all under the transitions result's type and instance id, with no attributes.
 */
using Jalmenex.GraphicInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using JalmenexFormatTreePacker;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    class ActionsCollectionFormatter : IObjectFormatter<IEnumerable<IUserGraphicScreen>>
    {
        private readonly IObjectFormatter<IEnumerable<IUserGraphicScreen>> _transitionsFormatter;
        private readonly IObjectFormatter<IEnumerable<IActionGroup>> _actionsFormatter;
        public ActionsCollectionFormatter(IObjectFormatter<IEnumerable<IUserGraphicScreen>> transitionsFormatter, IObjectFormatter<IEnumerable<IActionGroup>> actionsFormatter)
        {
            _transitionsFormatter = transitionsFormatter ?? throw new ArgumentNullException(nameof(transitionsFormatter));
            _actionsFormatter = actionsFormatter ?? throw new ArgumentNullException(nameof(actionsFormatter));
        }

        public FormatObject MakeFormattedObject(IEnumerable<IUserGraphicScreen> valueToFormat)
        {
            // The list is materialised once so that the transitions formatter and the property
            // scan below walk the same screens; a null argument throws here.
            var screensList = valueToFormat.ToList();
            var transitionsFormatted = _transitionsFormatter.MakeFormattedObject(screensList);
            var properties = screensList.SelectMany(s => s.InteractiveElements).SelectMany(c => c.Properties).Select(p => p.Value).ToList(); ;
            // Groups are the property values that are action groups directly, plus the action
            // group of every menu element in menu-string groups; Union drops repeats, so a group
            // reached both ways is formatted once.
            var groups = properties.OfType<IActionGroup>().Union(properties.OfType<IMenuStringGroup>().SelectMany(item => item.MenuElements).Select(item => item.ActionGroup));
            var actionsFormatted = _actionsFormatter.MakeFormattedObject(groups);

            // Merging is only accepted when both formatters report the same object type.
            if (transitionsFormatted.TypeId != actionsFormatted.TypeId)
                throw new InvalidOperationException();

            return new FormatObject(
                transitionsFormatted.ChildFormatObjects.Concat(actionsFormatted.ChildFormatObjects).ToList(),
                new List<FormatAttribute>(0),
                transitionsFormatted.TypeId, 
                transitionsFormatted.InstanceId
                );
        }
    }
}
