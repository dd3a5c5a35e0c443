/*
 * Turns drag-and-drop library data into a fresh object. The prototype comes from the first master
 * tag that implements ICloneable. The data must be an NLibraryDataObject, and a missing prototype
 * throws.
 */
using Nevron.Diagram;
using Jalmenex.General.Interfaces;
using System;
using System.Linq;

namespace Jalmenex.Visualization.Helper
{
    /// <summary>
    /// Адаптер нэвронд-объекта от метаданных.
    /// </summary>
    internal sealed class NevronDropAdapter : IDropAdapter
    {
        #region IDropAdapter Implementations

        /// <summary>
        /// Format name under which drop data is looked up.
        /// </summary>
        public string FormatData => "Library Data Object";

        public object GetRealObject(object data)
        {
            NLibraryDataObject libraryDataObject = data as NLibraryDataObject;
            if (!(data is NLibraryDataObject))
                throw new ArgumentException("Объект не является производным от NLibraryDataObject.", "data");
            // Masters without a cloneable tag are skipped, and only the first usable prototype is
            // taken.
            var clone = libraryDataObject.Masters.Select(item => item.Tag)
                .OfType<ICloneable>().FirstOrDefault();
            if (clone == null)
                throw new InvalidOperationException("Прототип не реализует интерфейс ICloneable.");
            // Cloning gives each drop its own instance instead of the shared prototype.
            return clone.Clone();
        }

        #endregion //IDropAdapter Implementations
    }
}
