/*
 * CreateWaitCursor returns an IDisposable, so it fits a using block around the waiting work.
 */
using System;

namespace Jalmenex.ExternalInterfaces
{
    public interface IWaitingOperation
    {
        IDisposable CreateWaitCursor();
    }
}
