/*
 * Serializable filter element: a name plus its property list, which starts empty rather than null.
 */
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.Classes.XMLClassesForFilter
{
    [System.Serializable]
    public class XmlElement
    {
        public string ElementName;
        public List<XmlProperty> ElemProperties = new List<XmlProperty>();
    }
}
