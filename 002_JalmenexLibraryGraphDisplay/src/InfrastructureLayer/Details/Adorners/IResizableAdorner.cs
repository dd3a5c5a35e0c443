/*
 * Declares two events: Resizing, which carries ResizeEventArgs, and Resized, which carries plain
 * EventArgs.
 */
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Events;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Adorners
{
    internal interface IResizableAdorner
    {
        event EventHandler<ResizeEventArgs> Resizing;

        event EventHandler Resized;
    }
}
