/*
 * Event data that carries one screen identifier, set at construction and read-only.
 */
using System;

namespace Jalmenex.LibraryGraphDisplay.Simulation
{
    public class ScreenChangedEventArgs : EventArgs
    {
        public ScreenChangedEventArgs(Guid id)
        {
            Id = id;
        }

        public Guid Id { get; }
    }
}
