/*
 * Serializable action that identifies a target screen and a source screen by their full names.
 */
using System;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    [Serializable]
    internal class PersistanceScreenAction : PersistenceAction
    {
        public string ScreenFullName { get; set; }
        public string SourceScreenFullName { get; set; }
    }
}
