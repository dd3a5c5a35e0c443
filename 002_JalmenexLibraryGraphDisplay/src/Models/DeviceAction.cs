/*
 * Describes one device action by a target id and an action type. The target is resolved to a
 * display name through the variable selector or the transitions repository.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;
using System;
using System.ComponentModel;
using System.Text;

namespace Jalmenex.LibraryGraphDisplay.Models
{
	class DeviceAction : IAction
	{
		private readonly ITransitionsRepository _transitionRepository;
		private readonly IVariableSelector _selector;

		public DeviceAction(Guid targetId, ActionType type, ITransitionsRepository transitionRepository, IVariableSelector selector)
		{
			TargetId = targetId;
			Type = type;

			_transitionRepository = transitionRepository
				?? throw new ArgumentNullException(nameof(transitionRepository));

			_selector = selector
				?? throw new ArgumentNullException(nameof(selector));
		}

		[Browsable(false)]
		public Guid TargetId
		{
			get;
			set;
		}

		[Browsable(false)]
		public ActionType Type
		{
			get; 
		}

		internal string TargetName 
		{
			get
			{
				// HasFlag is true when every bit of Type lies within WriteVariable|ReadVariable,
				// including a zero value. Any other type is treated as a screen id.
				if ((ActionType.WriteVariable | ActionType.ReadVariable).HasFlag(Type))
				{
					return _selector.GetVariableDescriptor(TargetId).NameVariable;
				}
				return _transitionRepository.GetScreenNameById(TargetId);
			}
		}

		public override string ToString()
		{
			var variableName = TargetName;
			var space = " ";
			// Looks up localized text keyed by the enum name, falling back to that name. For
			// example, a variable "Speed" with no resource entry gives "Speed WriteVariable".
			var action = Resources.ResourceManager.GetString(Type.ToString());
			if (action == null)
			{
				action = Type.ToString();
			}

			return variableName + space + action;
		}
	}
}
