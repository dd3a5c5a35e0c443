/*
 * Describes the add-group tree command and enables it only for a selection of exactly one root
 * node.
 */
using Jalmenex.General.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.LibraryGraphDisplay.ViewModels.Tree;

namespace Jalmenex.LibraryGraphDisplay.TreeCommands
{
	class AddGroupCommandDescription : BaseCommandDescription
	{
		public AddGroupCommandDescription(AddGroupCommand command, Func<IEnumerable<ITreeNodeDescription>> getCurrentSelection)
			:base(command, getCurrentSelection, Resources.AddGroup, Resources.DescriptionForAddGroup, Resources.plus)
		{
		}

		public override Func<bool> CanExecuteFunc
		{
			get
			{
				return CanExecute;
			}
		}

		private bool CanExecute()
		{
			// Calls the selection delegate twice. The count check comes first so Single cannot
			// throw on an empty or multiple selection.
			return _getCurrentSelection().Count() == 1 && _getCurrentSelection().Single() is RootTreeNodeViewModel;
		}
	}
}
