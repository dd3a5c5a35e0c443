/*
 * Contract exposing a single ValueChanged event for listeners to subscribe to.
 */
using System;

namespace Jalmenex.General
{
    public interface ICompositeType
    {
        event EventHandler ValueChanged;
        
    }
}
