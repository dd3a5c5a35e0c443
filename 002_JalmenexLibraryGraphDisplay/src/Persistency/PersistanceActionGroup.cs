/*
 * Snapshots the given actions into an array when constructed, so later changes to the source
 * sequence do not alter the saved group.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
	[Serializable]
	class PersistanceActionGroup
	{
		private readonly PersistanceAction[] _actions;

		public PersistanceActionGroup(IEnumerable<PersistanceAction> actions)
		{
			_actions = actions.ToArray();
		}

		internal IEnumerable<PersistanceAction> Actions
		{
			get
			{
				return _actions;
			}
		}
	}
}
