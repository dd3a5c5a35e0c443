/*
 * Event data with one flag, IsVariableBinding, fixed at construction.
 */
using System;

namespace Jalmenex.LibraryGraphDisplay.Classes
{
    public sealed class PropertyValueEventArgs : EventArgs
    {
        public bool IsVariableBinding { get; }

        public PropertyValueEventArgs(bool isVariableBinding)
        {
            IsVariableBinding = isVariableBinding;
        }
    }
}
