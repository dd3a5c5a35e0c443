/*
 * Serializable menu entry holding display text, a screen action and a variable.
 */
using System;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    [Serializable]
    internal class PersistenceMenuElement
    {
		public string Text { get; set; }
		public PersistanceScreenAction ScreenAction { get; set; }
		public PersistenceVariable Variable { get; set; }
    }
}
