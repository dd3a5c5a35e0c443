/*
 * Serializable description of one displayed parameter: its variable, name, unit, optional
 * character count and decimal places, display format, a list of dynamic strings, and a variable
 * that controls visibility.
 */
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using System;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    [Serializable]
    internal class PersistenceParameter
    {
        public PersistenceVariable Variable { get; set; }
        public string Name { get; set; }
        public string MeasuringUnit { get; set; }
        public int? CharactersCount { get; set; }
        public int? DecimalPlaces { get; set; }
        public ParameterDisplayFormat DisplayFormat { get; set; }
        public PersistenceDynamicStringGroup StringList { get; set; }
        public PersistenceVariable Visibility { get; set; }
     }
}
