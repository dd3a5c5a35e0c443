/*
 * Declares generic delegates for a parameterless function and for a one-argument function that
 * returns a value.
 */
using System;

namespace Jalmenex.ExternalInterfaces
{
    public delegate T Func<T>();
    public delegate TReturn Func<TReturn,T>(T item);
    
}
