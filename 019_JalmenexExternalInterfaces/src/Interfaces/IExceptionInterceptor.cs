/*
 * Interceptor whose Release returns an Exception.
 */
using System;

namespace Jalmenex.ExternalInterfaces.Interfaces
{
    public interface IExceptionInterceptor
    {
        Exception Release();
    }
}
