/*
 * Entry point for reporting a data error as an exception.
 */
using System;

namespace Jalmenex.ExternalInterfaces.Interfaces
{
    public interface IDataErrorSubscribe
    {
        void FireDataError(Exception ex);
    }
}
