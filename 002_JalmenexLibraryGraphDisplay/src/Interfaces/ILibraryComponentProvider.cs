using System.Collections.Generic;
using Jalmenex.General.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.Interfaces
{
    /// <summary>
    /// interface to access library components
    /// </summary>
    public interface ILibraryComponentProvider
    {
        /// <summary>
        /// return groups of components
        /// </summary>
        IEnumerable<ILibraryGroupDescriptor> GetLibraryGroupDescriptors();
    }
}
