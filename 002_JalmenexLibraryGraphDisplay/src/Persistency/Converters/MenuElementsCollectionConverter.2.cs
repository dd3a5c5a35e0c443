/*
 * Converts menu element collections to and from their persistence models. Serializing stores each
 * element's transition as screen full names and its variable as id, name and type strings.
 * Deserializing resolves those names through ScreenNamesMapper and the ids through
 * IVariableSelector. Each restored transition is also added to the transitions repository, so
 * Deserialize has that side effect as well as returning the collection. Both directions throw
 * ArgumentException on a wrong input type.
 */
using System;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DeviceActions;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;

namespace Jalmenex.LibraryGraphDisplay.Persistency.Converters
{
    internal sealed class MenuElementsCollectionConverter : IPropertySerializer
    {
        private readonly IVariableSelector _variableSelector;
        private readonly ITransitionsRepository _transitionsRepository;

        public MenuElementsCollectionConverter(IVariableSelector variableSelector, ITransitionsRepository transitionsRepository)
        {
            _variableSelector = variableSelector;
            _transitionsRepository = transitionsRepository;
        }

        public object Serialize(object propertyValue)
        {
            if (!(propertyValue is MenuElementsCollection modelsCollection))
            {
                throw new ArgumentException(nameof(propertyValue));
            }

            // Select is lazy, so CreateMenuElementStoreModel runs only when the resulting sequence
            // is enumerated.
            var menuElements = modelsCollection.Elements.Select(CreateMenuElementStoreModel);

            return new PersistenceMenuElementsCollection(menuElements);
        }

        public object Deserialize(object propertyStoreModel, ScreenNamesMapper screenNamesMapper, IVisualizationRoot visualizationRoot = null)
        {
            if (!(propertyStoreModel is PersistenceMenuElementsCollection element))
            {
                throw new ArgumentException(nameof(propertyStoreModel));
            }

            // ToArray builds every element now, so all transitions are registered in the
            // repository during this call.
            return new MenuElementsCollection(element.Elements.Select(item => CreateMenuElementModel(item, screenNamesMapper, visualizationRoot)).ToArray());
        }

        public bool CanSerialize(object propertyValue) => propertyValue is MenuElementsCollection;
        public bool CanDeserialize(object propertyStoreModel) => propertyStoreModel is PersistenceMenuElementsCollection;

        private static PersistenceMenuElement CreateMenuElementStoreModel(MenuControlElement element)
        {
            // A transition is stored with its type and the target and source screen full names
            // rather than ids; an element without a transition gets a null ScreenAction.
            var screenAction = element.Transition is not null
                ? new PersistanceScreenAction
                {
                    Type = element.Transition.Type,
                    ScreenFullName = element.Transition.TargetName,
                    SourceScreenFullName = element.Transition.Source.FullName
                }
                : null;

            // Only values implementing IVariable are saved, as id, name, value type text and
            // runtime class name; anything else becomes null.
            var variable = element.Variable is IVariable variableModel
                ? new PersistenceVariable(variableModel.Id, variableModel.Name, variableModel.Type.ToString(), variableModel.GetType().ToString())
                : null;

            return new PersistenceMenuElement
            {
                Text = element.Text,
                ScreenAction = screenAction,
                Variable = variable
            };
        }

        private MenuControlElement CreateMenuElementModel(PersistenceMenuElement elementStoreModel, ScreenNamesMapper screenNamesMapper, IVisualizationRoot visualizationRoot)
        {
            var transitionStoreModel = elementStoreModel.ScreenAction;
            // A transition is rebuilt only when both the target and source full names exist in the
            // mapper; for example, if the saved target name is unknown, the element loads with a
            // null transition and nothing is registered.
            var transition = transitionStoreModel is null || !screenNamesMapper.HasScreenWithFullName(transitionStoreModel.ScreenFullName) || !screenNamesMapper.HasScreenWithFullName(transitionStoreModel.SourceScreenFullName)
                ? null
                : new DeviceActionWithScreenTransition(screenNamesMapper.GetUserScreenByFullName(transitionStoreModel.ScreenFullName).Id, screenNamesMapper.GetUserScreenByFullName(transitionStoreModel.SourceScreenFullName).Id, visualizationRoot);

            if (transition != null)
            {
                _transitionsRepository.Add(transition);
            }

            // Variables are looked up by id alone; the saved name and type strings are not used on
            // load.
            var variable = elementStoreModel.Variable is not null
                ? _variableSelector.GetVariableById(elementStoreModel.Variable.Id)
                : null;

            return new MenuControlElement(elementStoreModel.Text, transition, variable);
        }
    }
}
