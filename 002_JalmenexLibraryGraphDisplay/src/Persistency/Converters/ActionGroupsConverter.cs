/*
 * Converts action groups to and from their stored form. Deserialize rebuilds each stored action
 * into a DeviceAction. A screen action needs both its target and source screen names in the
 * ScreenNamesMapper, and it is registered in the transitions repository as it is built. A variable
 * action needs a variable that the selector resolves to something other than
 * EmptyVariable.Instance. Actions that fail these checks come back as null and are left out.
 * Serialize writes screen transitions by full screen names and variable actions by a snapshot of
 * the variable found through each action's TargetId.
 */
using System;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.DeviceActions;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;

namespace Jalmenex.LibraryGraphDisplay.Persistency.Converters;

internal class ActionGroupsConverter : IPropertySerializer
{
    private readonly IVariableSelector _selector;
    private readonly ITransitionsRepository _transitionsRepository;

    /// <summary>
    /// Both dependencies are required, and a null argument throws at construction.
    /// </summary>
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

    public object Deserialize(object propertyStoreModel, ScreenNamesMapper fullNameToScreen, IVisualizationRoot visualizationRoot = null!)
    {
        // A wrong model type throws ArgumentException, with the parameter name as the message.
        if (propertyStoreModel is not PersistenceActionGroup actionGroup) throw new ArgumentException(nameof(propertyStoreModel));

        var actions = new ActionGroup();
        // DeserializeAction returns null for actions whose screens or variable cannot be resolved.
        // The NotNull step sits between it and AddAction, so the group holds only rebuilt actions.
        actionGroup.Actions.Select(a => DeserializeAction(a, fullNameToScreen, visualizationRoot)).NotNull().ForEach(a => actions.AddAction(a));
        return actions;
    }

    public object Serialize(object propertyValue)
    {
        if (propertyValue is not ActionGroup actionGroup) throw new ArgumentException(nameof(propertyValue));

        // Cast and Select are deferred. A non-DeviceAction item, or an action type that is not
        // supported, throws only when the resulting sequence is enumerated.
        var result = actionGroup.Actions.Cast<DeviceAction>().Select(SerializeAction);
        return new PersistenceActionGroup(result);
    }

    private DeviceAction? DeserializeAction(PersistenceAction actionStoreModel, ScreenNamesMapper fullNameToScreen, IVisualizationRoot visualizationRoot)
    {
        return actionStoreModel switch
        {
            PersistanceScreenAction screenAction => DeserializeScreenAction(screenAction),
            PersistanceVariableAction variableAction => DeserializeVariableAction(variableAction),
            _ => throw new ArgumentException(actionStoreModel.GetType().ToString())
        };

        DeviceAction? DeserializeScreenAction(PersistanceScreenAction screenAction)
        {
            // The action is dropped if either the target or the source screen name is unknown. In
            // that case nothing is added to the repository.
            if (!fullNameToScreen.HasScreenWithFullName(screenAction.ScreenFullName) || !fullNameToScreen.HasScreenWithFullName(screenAction.SourceScreenFullName))
            {
                return null;
            }
            DeviceActionWithScreenTransition deviceAction = new DeviceActionWithScreenTransition(fullNameToScreen.GetUserScreenByFullName(screenAction.ScreenFullName).Id, fullNameToScreen.GetUserScreenByFullName(screenAction.SourceScreenFullName).Id, visualizationRoot);
            // Each restored transition is added to the shared repository before it is returned, so
            // one Deserialize call registers one entry per surviving screen action.
            _transitionsRepository.Add(deviceAction);
            return deviceAction;
        }

        DeviceAction? DeserializeVariableAction(PersistanceVariableAction variableAction)
        {
            IVariable variable = _selector.GetVariableById(variableAction.Variable.Id);
            // A lookup that yields EmptyVariable.Instance drops the action instead of building one
            // with an empty variable.
            return (variable != EmptyVariable.Instance) ? new DeviceActionWithVariable(variableAction.Type, variable) : null;
        }
    }

    private PersistenceAction SerializeAction(DeviceAction action)
    {
        // Only a UserScreen action that is also a DeviceActionWithScreenTransition is stored as a
        // screen action. A UserScreen action of any other class falls through to the flag check
        // below.
        if (action.Type == ActionType.UserScreen && action is DeviceActionWithScreenTransition screenAction)
            return new PersistanceScreenAction { Type = action.Type, ScreenFullName = action.TargetName, SourceScreenFullName = screenAction.Source.FullName };
        // HasFlag passes when every bit of the action's Type lies within the four allowed flags. A
        // Type that combines only those flags passes, and so does a zero value.
        if (!((ActionType.WriteAction | ActionType.ProcessControlAction | ActionType.OverVoltage | ActionType.IntrinsicSafety).HasFlag(action.Type))) throw new ArgumentException(action.Type.ToString());

        // The variable is looked up again by the action's TargetId. The stored model keeps its id,
        // name, value type text and CLR type name, although deserialization reads only the id.
        IVariable variable = _selector.GetVariableById(action.TargetId);
        PersistenceVariable variableStoreModel = new(variable.Id, variable.Name, variable.Type.ToString(), variable.GetType().ToString());
        return new PersistanceVariableAction { Type = action.Type, Variable = variableStoreModel };
    }
}
