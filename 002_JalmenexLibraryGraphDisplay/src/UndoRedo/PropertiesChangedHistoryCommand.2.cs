/*
 * Undo-history entry for several property edits at once, each stored as a tuple of property
 * element, old value and new value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;

namespace Jalmenex.LibraryGraphDisplay.UndoRedo
{
    internal class PropertiesChangedHistoryCommand : IHistoryCommand
    {
        private readonly List<(BasePropertyElement, object, object)> _properties;

        public PropertiesChangedHistoryCommand(IEnumerable<(BasePropertyElement, object, object)> properties)
        {
            this._properties = properties?.ToList() ?? throw new ArgumentNullException(nameof(properties));
        }

        /// <summary>
        /// Redo applies each Item3 (the new value) and undo applies each Item2 (the old value), in
        /// list order both ways.
        /// </summary>
        public void Execute() => this._properties.ForEach(p => p.Item1.SetValue(p.Item3, true, true));

        public void UnExecute() => this._properties.ForEach(p => p.Item1.SetValue(p.Item2, true, true));
    }
}
