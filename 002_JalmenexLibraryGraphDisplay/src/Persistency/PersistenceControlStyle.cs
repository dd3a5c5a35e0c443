/*
 * Style settings for one control type, with a flag for whether the style is applied and its list
 * of properties.
 */
using System;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    [Serializable]
    public class PersistenceControlStyle
    {
        public string ControlType { get; set; }

        public bool IsApplied { get; set; }

        public IEnumerable<PersistenceStyleProperty> Properties { get; set; }
    }
}
