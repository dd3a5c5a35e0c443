/*
 * Contract pairing a DataError event with a Publish method that takes message text.
 */
using System;

namespace Jalmenex.General.Interfaces
{
    public interface IDataErrorPublisher
    {
        event Action<object, string> DataError;

        void Publish(string message);
    }
}
