using System;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.EventHandlers
{
    using Jalmenex.LibraryGraphDisplay.DomainLayer.Events;

    /// <summary>
    /// Tells the host that the visualization was modified when an editor writes an element property.
    /// </summary>
    internal class ElementPropertyChangedEventHandler
    {
        private readonly IHostProject _hostProject;

        public ElementPropertyChangedEventHandler(IHostProject hostProject)
        {
            this._hostProject = hostProject ?? throw new ArgumentNullException(nameof(hostProject));
        }

        internal void Handle(ElementPropertyChangedEvent ev)
        {
            this._hostProject.NotifyOnVisualizationChanges();
        }
    }
}
