/*
 * Converts menu element collections to and from their stored form. Each element keeps its text, an
 * optional screen transition and an optional variable. A transition is restored only when both its
 * target and source screen names exist in the ScreenNamesMapper, and each restored transition is
 * registered in the transitions repository. A variable is restored from its stored id through the
 * variable selector.
 */
using System;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DeviceActions;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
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
            if (propertyValue is not MenuElementsCollection collection) throw new ArgumentException(nameof(propertyValue));

            // The element sequence is deferred, so elements are converted when
            // PersistenceMenuElementsCollection or its consumer enumerates them.
            return new PersistenceMenuElementsCollection(collection.Elements.Select(CreateMenuElementStoreModel));
        }

        public object Deserialize(object propertyStoreModel, ScreenNamesMapper screenNamesMapper, IVisualizationRoot visualizationRoot = null!)
        {
            if (propertyStoreModel is not PersistenceMenuElementsCollection collection) throw new ArgumentException(nameof(propertyStoreModel));

            // ToArray builds every element, and registers its transition, once during this call
            // rather than on each later enumeration.
            return new MenuElementsCollection(collection.Elements.Select(item => CreateMenuElementModel(item, screenNamesMapper, visualizationRoot)).ToArray());
        }

        public bool CanSerialize(object propertyValue)
        {
            return propertyValue is MenuElementsCollection;
        }

        public bool CanDeserialize(object propertyStoreModel)
        {
            return propertyStoreModel is PersistenceMenuElementsCollection;
        }

        private static PersistenceMenuElement CreateMenuElementStoreModel(MenuControlElement element)
        {
            // A missing transition is stored as null. Otherwise the action type, target name and
            // source screen full name are stored.
            PersistanceScreenAction? screenAction = element.Transition is { } transition ? new PersistanceScreenAction { Type = transition.Type, ScreenFullName = transition.TargetName, SourceScreenFullName = transition.Source.FullName } : null;
            // The variable snapshot keeps the id, name, value type text and CLR type name. Only
            // the id is read back.
            PersistenceVariable? variable = element.Variable is { } var ? new PersistenceVariable(var.Id, var.Name, var.Type.ToString(), var.GetType().ToString()) : null;

            return new PersistenceMenuElement { Text = element.Text, ScreenAction = screenAction, Variable = variable };
        }

        private MenuControlElement CreateMenuElementModel(PersistenceMenuElement elementStoreModel, ScreenNamesMapper screenNamesMapper, IVisualizationRoot visualizationRoot)
        {
            // Returns null when no transition was stored or when either screen name is unknown.
            // The stored action type is not used when the transition is rebuilt.
            static DeviceActionWithScreenTransition? CreateScreenTransactionModel(PersistanceScreenAction? transitionStoreModel, ScreenNamesMapper screenNamesMapper, IVisualizationRoot visualizationRoot)
            {
                if (transitionStoreModel is null ||
                    !screenNamesMapper.HasScreenWithFullName(transitionStoreModel.ScreenFullName) ||
                    !screenNamesMapper.HasScreenWithFullName(transitionStoreModel.SourceScreenFullName))
                {
                    return null;
                }
                return new DeviceActionWithScreenTransition(screenNamesMapper.GetUserScreenByFullName(transitionStoreModel.ScreenFullName).Id, screenNamesMapper.GetUserScreenByFullName(transitionStoreModel.SourceScreenFullName).Id, visualizationRoot);
            }

            var action = CreateScreenTransactionModel(elementStoreModel.ScreenAction, screenNamesMapper, visualizationRoot);
            if (action is not null)
            {
                // Only transitions that were rebuilt are registered, so an element with an
                // unresolved screen registers nothing.
                _transitionsRepository.Add(action);
            }

            // There is no Guid.Empty check here, so any stored id, empty or not, goes to the
            // selector. A missing variable model gives a null variable.
            var variable = elementStoreModel.Variable is { } var ? _variableSelector.GetVariableById(var.Id) : null;

            return new MenuControlElement(elementStoreModel.Text, action, variable);
        }
    }
}
