/*
 * Converts action groups to and from their serializable form. Screen actions are saved by screen
 * full name and mapped back to the current session's screen id. Variable actions are saved with
 * their variable's id, name and type strings, and restored by id.
 */
using Jalmenex.General.Interfaces;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Models;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;
using System;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
	class ActionGroupsConverter : IPersistecneTypeConverter
	{
		private readonly IVariableSelector _selector;
		private readonly ITransitionsRepository _transitionsRepository;

		public ActionGroupsConverter(IVariableSelector selector, ITransitionsRepository transitionsRepository)
		{
			_selector = selector
				?? throw new ArgumentNullException(nameof(selector));

			_transitionsRepository = transitionsRepository
				?? throw new ArgumentNullException(nameof(transitionsRepository));
		}

		public bool CanConvert(object modelObject)
		{
			return modelObject is ActionGroup;
		}

		public bool CanConvertBack(object persistanceObject)
		{
			return persistanceObject is PersistanceActionGroup;
		}

		public object ConvertToModelType(object persistanceObject)
		{
			var persistanceGroop = persistanceObject as PersistanceActionGroup;
			if (!(persistanceObject is PersistanceActionGroup))
			{
				throw new ArgumentException(nameof(persistanceObject));
			}

			var result = new ActionGroup();
			// Adds through ActionsList, so the new group raises no ValueChanged while loading.
			persistanceGroop.Actions.ToList().ForEach(a => result.ActionsList.Add(CreateModelAction(a)));

			return result;
		}

		public object ConvertToPersistanceType(object modelObject)
		{
			var actionGroup = modelObject as ActionGroup
				?? throw new ArgumentException(nameof(modelObject));

			// Cast throws if the group holds any IAction other than DeviceAction.
			// PersistanceActionGroup copies the sequence into an array at once.
			return new PersistanceActionGroup(actionGroup.Actions.Cast<DeviceAction>().Select(CreatePersistanceAction));
		}

		private DeviceAction CreateModelAction(PersistanceAction persistanceAction)
		{
			if (persistanceAction is PersistanceScreenAction screenAction)
			{
				// Screen ids differ between sessions, so the stored full name is resolved to the
				// id used now.
				return new DeviceAction(_transitionsRepository.GetScreenCurrentSessionIdByName(screenAction.ScreenFullName), screenAction.Type, _transitionsRepository, _selector);
			}
			else if (persistanceAction is PersistanceVariableAction variableAction)
			{
				// Only the stored Id is used here; the name and type strings are ignored.
				return new DeviceAction(variableAction.Variable.Id, variableAction.Type, _transitionsRepository, _selector);
			}

			throw new ArgumentException(persistanceAction.GetType().ToString());
		}

		private PersistanceAction CreatePersistanceAction(DeviceAction action)
		{
			// ShowScreen is tested first by exact equality. Any type not caught here and outside
			// WriteVariable|ReadVariable reaches the exception below.
			if (action.Type == ActionType.ShowScreen)
			{
				return new PersistanceScreenAction
				{
					Type = action.Type,
					ScreenFullName = action.TargetName
				};
			}
			else if ((ActionType.WriteVariable | ActionType.ReadVariable).HasFlag(action.Type))
			{
				var variableDescriptor = _selector.GetVariableDescriptor(action.TargetId);
				var variable = new PersistanceVariable(
					variableDescriptor.UniqueId, variableDescriptor.NameVariable, variableDescriptor.TypeVariable.ToString(), variableDescriptor.GetType().ToString()
				);

				return new PersistanceVariableAction
				{
					Type = action.Type,
					Variable = variable,
				};
			}

			throw new ArgumentException(action.Type.ToString());
		}
	}
}
