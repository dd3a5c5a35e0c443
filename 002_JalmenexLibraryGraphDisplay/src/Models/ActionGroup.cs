/*
 * Keeps an ordered list of device actions and raises ValueChanged whenever AddAction, RemoveAction
 * or RemoveVariables actually alters it. The variables it exposes are those of actions that carry
 * one.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.DeviceActions
{
	class ActionGroup : IActionGroup, IVariableContainer
	{
		private readonly List<IAction> _actionsList;

		public ActionGroup()
			: this(Enumerable.Empty<IAction>())
		{
		}

		public ActionGroup(IEnumerable<IAction> actions)
		{
			_actionsList = actions.ToList();
		}

		public event EventHandler ValueChanged;

		public IEnumerable<IAction> Actions 
		{
			get
			{
				return _actionsList;
			}
		}

		/// <summary>
		/// Gives mutable access that bypasses ValueChanged. ActionGroupsConverter fills loaded
		/// groups through it, so loading raises no events.
		/// </summary>
		internal IList<IAction> ActionsList
		{
			get
			{
				return _actionsList;
			}
		}

		public IEnumerable<IVariable> Variables
		{
			get
			{
				// The variables of the actions that carry one.
				return Actions.OfType<IActionWithVariable>().Select(a => a.Variable);
			}
		}

		public bool IsNotEmpty()
		{
			return _actionsList.Any();
		}

		public void AddAction(IAction action)
		{
			_actionsList.Add(action);
			ValueChanged?.Invoke(this, EventArgs.Empty);
		}

		public void RemoveAction(IAction action)
		{
			if (_actionsList.Remove(action))
			{
				ValueChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public void RemoveVariables(IEnumerable<Guid> variablesToRemove)
		{
			var ids = variablesToRemove.ToList();
			// Removes every action whose variable id is in the list, and raises ValueChanged only
			// if at least one was removed.
			if (_actionsList.RemoveAll(a => a is IActionWithVariable withVariable && ids.Contains(withVariable.Variable.Id)) > 0)
			{
				ValueChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public override string ToString()
		{
			// An empty list, or one holding only nulls, shows the resource text.
			if (!_actionsList.Any(a => a != null))
			{
				return Resources.NotSelectedMasculine;
			}

			// Joins each action's text with newlines, for example actions "A" and "B" give "A",
			// newline, "B".
			return _actionsList.Select(a => a.ToString()).Aggregate((p, c) => p + Environment.NewLine + c);
		}
	}
}
