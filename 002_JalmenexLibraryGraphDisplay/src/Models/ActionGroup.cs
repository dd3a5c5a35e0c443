using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Interfaces;
using Jalmenex.LibraryGraphDisplay.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.Models
{
	/// <summary>
	/// Ordered list of actions; Actions is the public read view and ActionsList is the editable one
	/// used when loading.
	/// </summary>
	class ActionGroup : IActionGroup, IVariableContainer
	{
		private readonly List<IAction> _actionsList = new List<IAction>();

		public IEnumerable<IAction> Actions 
		{
			get
			{
				return _actionsList;
			}
		}

		internal IList<IAction> ActionsList
		{
			get
			{
				return _actionsList;
			}
		}

		public IEnumerable<Guid> Variables
		{
			get
			{
				// Lists the ids of read and write variable targets so the group can report which
				// variables it uses.
				return Actions
					.Where(a => (ActionType.ReadVariable | ActionType.WriteVariable).HasFlag(a.Type))
					.Select(a => a.TargetId);
			}
		}

		public override string ToString()
		{
			// Shows the "not selected" text when the list is empty or holds only nulls.
			if (!_actionsList.Any(a => a != null))
			{
				return Resources.NotSelectedMasculine;
			}

			// One line per action; a null item mixed in with real actions would throw here.
			return _actionsList.Select(a => a.ToString()).Aggregate((p, c) => p + Environment.NewLine + c);
		}
	}
}
