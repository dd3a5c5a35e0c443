using Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;
using System;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    internal interface IExportStyleService
    {
        /// <summary>
        /// Looks up the style by modification label rather than by style id, and returns the result
        /// as a string.
        /// </summary>
        string Export(Guid modificationLabel);
    }
}
