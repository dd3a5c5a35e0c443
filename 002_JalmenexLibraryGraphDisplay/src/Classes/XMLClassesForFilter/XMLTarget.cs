/*
 * Serializable filter target: a name plus its element list, empty by default.
 */
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.Classes.XMLClassesForFilter
{
    [System.Serializable]
    public class XmlTarget
    {
        public string TargetName;
        public List<XmlElement> Elements = new List<XmlElement>();
    }
}
