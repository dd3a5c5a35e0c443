/*
 * Serializable filter property pairing a name with a byte id in 0–255.
 */
using System;

namespace Jalmenex.LibraryGraphDisplay.Classes.XMLClassesForFilter
{
    [Serializable]
    public class XmlProperty 
    {
        public string PropertyName;
        public byte PropertyId;
    }
}
