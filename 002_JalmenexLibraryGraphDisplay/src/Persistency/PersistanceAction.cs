/*
 * Serializable base for saved actions. It holds only the action type, and subclasses add the
 * target.
 */
using Jalmenex.GraphicInterfaces;
using System;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
	[Serializable]
	abstract class PersistanceAction
	{
		public ActionType Type { get; set; }

		protected PersistanceAction()
		{
		}
	}
}
