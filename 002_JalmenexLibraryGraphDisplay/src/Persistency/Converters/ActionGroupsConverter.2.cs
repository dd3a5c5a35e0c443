/*
 * Converts action groups to and from their stored form. Saving maps each action to either a
 * screen-transition record, holding target and source full names, or a variable record, holding
 * the variable's id, name, type text and class name. Loading rebuilds each record through
 * DeserializeAction, which resolves names with the ScreenNamesMapper it is given and ids with the
 * variable selector. Actions whose screens or variable cannot be resolved come back as null and
 * are dropped. Every screen transition that is rebuilt is also registered in the transitions
 * repository.
 */
using System;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.DeviceActions;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;

namespace Jalmenex.LibraryGraphDisplay.Persistency.Converters
{
    internal class ActionGroupsConverter : IPropertySerializer
    {
        private readonly ITransitionsRepository _transitionsRepository;
        private readonly IVariableSelector _selector;

        public ActionGroupsConverter(IVariableSelector selector, ITransitionsRepository transitionsRepository)
        {
            _selector = selector ?? throw new ArgumentNullException(nameof(selector));
            _transitionsRepository = transitionsRepository ?? throw new ArgumentNullException(nameof(transitionsRepository));
        }

        public bool CanSerialize(object propertyValue)
        {
            return propertyValue is ActionGroup;
        }

        public bool CanDeserialize(object propertyStoreModel)
        {
            return propertyStoreModel is PersistenceActionGroup;
        }

        public object Deserialize(object propertyStoreModel, ScreenNamesMapper fullNameToScreen, IVisualizationRoot visualizationRoot = null)
        {
            if (!(propertyStoreModel is PersistenceActionGroup pAction))
            {
                throw new ArgumentException(nameof(propertyStoreModel));
            }

            var actionGroup = new ActionGroup();
            // DeserializeAction returns null for actions it cannot resolve, and the results pass
            // through NotNull before each one is added. A group that has lost one screen still
            // loads its other actions.
            pAction.Actions.Select(a => DeserializeAction(a, fullNameToScreen, visualizationRoot)).NotNull().ForEach(a => actionGroup.AddAction(a));
            return actionGroup;
        }

        public object Serialize(object propertyValue)
        {
            // Cast<DeviceAction> throws InvalidCastException when any stored action is not a
            // DeviceAction. A value that is not an ActionGroup throws ArgumentException before any
            // action is read.
            return new PersistenceActionGroup(propertyValue is ActionGroup actionGroup ?
                actionGroup.Actions.Cast<DeviceAction>().Select(SerializeAction) : throw new ArgumentException(nameof(propertyValue)));
        }

        private DeviceAction DeserializeAction(PersistenceAction actionStoreModel, ScreenNamesMapper fullNameToScreen, IVisualizationRoot visualizationRoot)
        {
            switch (actionStoreModel)
            {
                case PersistanceScreenAction screenAction:
                    return DeserializeScreenAction(screenAction);
                case PersistanceVariableAction variableAction:
                    return DeserializeVariableAction(variableAction);
                default:
                    // A record subtype other than the two handled here fails the whole group, and
                    // the message carries its runtime type name.
                    throw new ArgumentException(actionStoreModel.GetType().ToString());
            }

            DeviceAction DeserializeVariableAction(PersistanceVariableAction variableAction)
            {
                IVariable variable = _selector.GetVariableById(variableAction.Variable.Id);
                // A lookup that yields the EmptyVariable.Instance sentinel means the variable is
                // unknown, so the action is dropped.
                if (variable != EmptyVariable.Instance)
                {
                    return new DeviceActionWithVariable(variableAction.Type, variable);
                }

                return null;
            }

            DeviceAction DeserializeScreenAction(PersistanceScreenAction screenAction)
            {
                // The target and the source must both be known, either from the current load or
                // from the project. If either is missing the action is dropped.
                if (!fullNameToScreen.HasScreenWithFullName(screenAction.ScreenFullName)
                    || !fullNameToScreen.HasScreenWithFullName(screenAction.SourceScreenFullName))
                {
                    return null;
                }

                var action = new DeviceActionWithScreenTransition(
                    fullNameToScreen.GetUserScreenByFullName(screenAction.ScreenFullName).Id,
                    fullNameToScreen.GetUserScreenByFullName(screenAction.SourceScreenFullName).Id,
                    visualizationRoot);
                // Registration is a side effect of loading, so every call to Deserialize adds each
                // rebuilt transition to the repository.
                _transitionsRepository.Add(action);
                return action;
            }
        }

        private PersistenceAction SerializeAction(DeviceAction action)
        {
            // A GoToScreen action that is not a DeviceActionWithScreenTransition falls through to
            // the variable branch below.
            if (action.Type == ActionType.GoToScreen)
            {
                if (action is DeviceActionWithScreenTransition a)
                {
                    return new PersistanceScreenAction
                    {
                        Type = action.Type,
                        ScreenFullName = action.TargetName,
                        SourceScreenFullName = a.Source.FullName
                    };
                }
            }

            // HasFlag passes only when every bit of action.Type is also set in WriteVariable. A
            // type with any other bit throws, and a zero type always passes.
            if (!ActionType.WriteVariable.HasFlag(action.Type))
            {
                throw new ArgumentException(action.Type.ToString());
            }

            IVariable variable = _selector.GetVariableById(action.TargetId);
            var persistenceVariable = new PersistenceVariable(variable.Id, variable.Name, variable.Type.ToString(),
                variable.GetType().ToString());
            return new PersistanceVariableAction
            {
                Type = action.Type,
                Variable = persistenceVariable
            };
        }
    }
}
