/*
 * Indexes user screens by Guid and collects the Guids of the variables they depend on. A screen's
 * own bindings come from two sources: variable properties on its controls, excluding those holding
 * action groups, and actions with variables inside action groups on its device buttons. Across all
 * screens, the Guids of variables used by variable-driven transitions are added as well. Results
 * are not de-duplicated, so a variable used in several places appears several times.
 */
namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters
{
    using Domain;
    using GraphicInterfaces;
    using System.Collections.Generic;
    using System.Linq;

    internal class GraphicScreenRepository : IGraphicScreenRepository
    {
        private readonly Dictionary<System.Guid, IUserGraphicScreen> _dictionary;

        public GraphicScreenRepository(IEnumerable<IUserGraphicScreen> screens)
            => _dictionary = screens.ToDictionary(s => s.Id);


        /// <summary>
        /// Per-screen bindings come first in dictionary order, followed by transition variables.
        /// </summary>
        public IEnumerable<System.Guid> GetAllBindingVariables() => _dictionary.Values
                .SelectMany(screen => GetBindingVariablesByScreenId(screen.Id))
                .Concat(GetTransitionsVariables());

        private IEnumerable<System.Guid> GetTransitionsVariables()
            => _dictionary.Values
                .SelectMany(s => s.Transitions)
                .OfType<ITransitionByVariable>()
                .Select(transitionByVariable => transitionByVariable.Variable.Id);
       
        public IEnumerable<System.Guid> GetBindingVariablesByScreenId(System.Guid screenUniqueId)
        {
            // An unknown screen Guid throws InvalidOperationException.
            if (!_dictionary.TryGetValue(screenUniqueId, out IUserGraphicScreen screen)) throw new System.InvalidOperationException();
            var variablesIds = new List<System.Guid>();
            AddVariablesFromControlProperties();
            AddVariablesFromButtons();

            return variablesIds;


            // These local functions share the captured screen and list, so they append to one
            // result in call order.
            void AddVariablesFromControlProperties()
            {
                var ids = screen
                    .ControlElements
                    .SelectMany(control => control.Properties)
                    .OfType<IVariableProperty>()
                    .Where(item => !(item.Value is IActionGroup))
                    .SelectMany(item => item.SelectNotEmptyVariables())
                    .Select(item => item.Id);
                variablesIds.AddRange(ids);
            }

            void AddVariablesFromButtons()
            {
                // Only action groups found on device buttons are searched, and only actions that
                // carry a variable contribute.
                var ids = screen.DeviceButtons
                    .SelectMany(button => button.Properties)
                    .Select(item => item.Value)
                    .OfType<IActionGroup>()
                    .SelectMany(actionGroup => actionGroup.Actions)
                    .OfType<IActionWithVariable>()
                    .Select(item => item.Variable.Id);
                variablesIds.AddRange(ids);
            }
        }
    }
}
