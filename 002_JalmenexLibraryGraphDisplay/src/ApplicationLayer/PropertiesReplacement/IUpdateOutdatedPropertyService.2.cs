/*
 * Contract that updates a model's property values, optionally given an outdated control name that
 * defaults to null.
 */
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.PropertiesReplacement
{
    public interface IUpdateOutdatedPropertyService
    {
        void UpdatePropertyValue(IPropertyProvider model, string outdatedControlName = null);
    }
}
