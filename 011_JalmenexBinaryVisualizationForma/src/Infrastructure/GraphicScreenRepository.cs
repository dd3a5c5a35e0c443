/*
 * Indexes screens by their Id and gathers the variable ids they reference. A screen's ids come
 * from its control element property values and then from the actions of its device buttons. The
 * all-screens query adds every screen's ids and then the variables of transitions by variable.
 * Results are lazy LINQ sequences that may hold the same id more than once.
 */
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.GraphicInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure
{
    internal class GraphicScreenRepository : IGraphicScreenRepository
    {
        private readonly Dictionary<Guid, IGraphicScreen> _dictionary;

        /// <summary>
        /// ToDictionary throws ArgumentException if two screens share an Id.
        /// </summary>
        public GraphicScreenRepository(IEnumerable<IGraphicScreen> screens)
        {
            _dictionary = screens.ToDictionary(s => s.Id);
        }

        public IEnumerable<Guid> GetAllBindingVariables()
        {
            // Screen ids come from the dictionary itself, so the per-screen lookup cannot throw
            // here. Transition variables follow all screen variables.
            return _dictionary.Values.SelectMany(screen => GetBindingVaraiblesByScreenId(screen.Id)).Concat(GetTransitionsVariables());

            IEnumerable<Guid> GetTransitionsVariables()
            {
                return
                   _dictionary.Values.SelectMany(s => s.Transitions).OfType<ITransitionByVariable>().Select(transitionByVariable => transitionByVariable.Variable.Id);
            }
        }

        public IEnumerable<Guid> GetBindingVaraiblesByScreenId(Guid screenUniqueId)
        {
            var result = new List<Guid>();


            // An unknown screen id throws instead of returning an empty list.
            if (!_dictionary.TryGetValue(screenUniqueId, out IGraphicScreen screen))
                throw new InvalidOperationException();
            // Property values that are null or empty variables are dropped. Device-button action
            // variables below pass through no such filter.
            var fromControlElements = screen.ControlElements.SelectMany(control => control.Properties).Select(item => item.Value).OfType<IVariable>().Where(IsNotEmptyVariable).Select(item => item.Id);
            result.AddRange(fromControlElements);

            IEnumerable<Guid> GetVariablesFromDeviceButtons()
            {
                var graphicScreens = screen.DeviceButtons.SelectMany(button => button.Properties).Select(item => item.Value);

                // Only button property values that are action groups contribute, and their actions
                // are flattened into one sequence.
                var actions = graphicScreens.OfType<IActionGroup>().SelectMany(actionGroup => actionGroup.Actions);

                var fromActions = actions.OfType<IActionWithVariable>().Select(item => item.Variable.Id);

                return fromActions;
            }

            bool IsNotEmptyVariable(IVariable variable)
            {
                return variable != null && !variable.IsEmpty;
            }

            result.AddRange(GetVariablesFromDeviceButtons());
            return result;
        }
    }
}
