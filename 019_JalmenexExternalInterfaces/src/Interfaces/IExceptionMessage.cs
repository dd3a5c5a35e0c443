/*
 * Exposes a read-only Exception together with a parameterless Release method.
 */
using System;

namespace Jalmenex.ExternalInterfaces.Interfaces
{
    public interface IExceptionMessage
    {
        Exception Exception { get; }

        void Release();
    }
}
