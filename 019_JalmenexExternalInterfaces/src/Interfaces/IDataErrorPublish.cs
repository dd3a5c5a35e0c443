/*
 * Publishes data errors as an event carrying the sender and the exception.
 */
using System;

namespace Jalmenex.ExternalInterfaces.Interfaces
{
    public interface IDataErrorPublish
    {
        event Action<object, Exception> DataError;
    }
}
