/*
 * Validates a property value when a control is created or the property changes, yielding a usable
 * value through the out parameter.
 */
using System;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer
{
    public interface IValidatePropertyService<T>
    {
        bool ValidateAtControlCreation(T newValue, Guid controlId, out T validValue);
        bool ValidateAtPropertyChanging(T newValue, out T validValue);
    }
}
