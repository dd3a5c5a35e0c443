/*
 * Updates a model's property value, optionally given the outdated control name, which defaults to
 * null.
 */
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.PropertiesReplacement
{
    public interface IUpdateOutdatedPropertyService
    {
        void UpdatePropertyValue(IPropertyProvider model, string outdatedControlName = null);
    }
}
