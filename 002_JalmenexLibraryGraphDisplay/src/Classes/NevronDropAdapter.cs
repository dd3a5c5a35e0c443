/*
 * Converts dropped library data into a real object by cloning the first master whose Tag is
 * ICloneable. Data of any other type is rejected with an ArgumentException.
 */
using System;
using System.Linq;
using Nevron.Diagram;
using Jalmenex.General.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.Classes
{
    internal sealed class NevronDropAdapter : IDropAdapter
    {
        public string FormatData => "Library Data Object";

        public object GetRealObject(object data)
        {
            var libraryData = data as NLibraryDataObject;
            if (!(data is NLibraryDataObject))
            {
                throw new ArgumentException($"{data.GetType()} != {nameof(NLibraryDataObject)}.", nameof(data));
            }

            // Masters without a cloneable Tag are skipped; if none has one, the drop fails with
            // InvalidOperationException.
            var clone = libraryData.Masters.Select(item => item.Tag).OfType<ICloneable>().FirstOrDefault();
            if (clone == null)
            {
                throw new InvalidOperationException($"{nameof(libraryData)} != {nameof(ICloneable)}.");
            }

            return clone.Clone();
        }
    }
}
