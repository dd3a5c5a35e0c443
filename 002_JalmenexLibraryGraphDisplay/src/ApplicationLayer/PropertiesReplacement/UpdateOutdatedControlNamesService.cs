/*
 * Translates fully qualified outdated control model names into current short names. The integer
 * and float editor names both become FloatIntegerEditorModel, so for those two the mapping cannot
 * be reversed.
 */
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.PropertiesReplacement
{
    public class UpdateOutdatedControlNamesService
    {
        private readonly Dictionary<string, string> _names;

        public UpdateOutdatedControlNamesService()
        {
            _names = new Dictionary<string, string>
            {
                { "Jalmenex.LibraryGraphDisplay.Models.IntegerEditorModel", "FloatIntegerEditorModel"},
                { "Jalmenex.LibraryGraphDisplay.Models.FloatEditorModel", "FloatIntegerEditorModel"},
                { "Jalmenex.LibraryGraphDisplay.Models.LabelModel", "LabelModel"},
                { "Jalmenex.LibraryGraphDisplay.Models.DynamicTextModel", "DynamicTextModel"},
                { "Jalmenex.LibraryGraphDisplay.Models.TimeModel", "TimeModel"},
                { "Jalmenex.LibraryGraphDisplay.Models.IpModel", "IpModel"},
                { "Jalmenex.LibraryGraphDisplay.Models.IndicationModel", "IndicationModel"},
                { "Jalmenex.LibraryGraphDisplay.Models.BarModel", "BarModel"},
            };
        }

        /// <summary>
        /// A name absent from the table is returned unchanged, e.g. "LabelModel" stays
        /// "LabelModel"; a null name makes the dictionary lookup throw ArgumentNullException.
        /// </summary>
        public string UpdateName(string controlName)
        {
            _names.TryGetValue(controlName, out var modernName);

            return modernName ?? controlName;
        }
    }
}
