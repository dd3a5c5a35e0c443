/*
 * Attaches to and detaches from the modified event of a given Nevron drawing document.
 */
using Nevron.Diagram;
using Nevron.System;

namespace Jalmenex.ExternalInterfaces
{
    public interface IModifiedEventHandler
    {
        void AttachToModifiedEvent ( NDrawingDocument doc );
        void DetachFromModifiedEvent ( NDrawingDocument doc );
    }
}
