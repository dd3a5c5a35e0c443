/*
 * Serializable base for stored actions. The kind of action is kept in Type, and subclasses add
 * their own data.
 */
using System;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    [Serializable]
    internal abstract class PersistenceAction
    {
        public ActionType Type { get; set; }
    }
}
