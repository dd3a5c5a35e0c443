/*
 * Resets a name property to a default title chosen by variable type. The constructor builds a
 * lookup from variable type to resource title, and ChangeValue applies the matching entry.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.Properties;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.ChangePropertiesServices
{
    public class ChangeNamePropertyService
    {
        private readonly Dictionary<VariableType, string> _controlNames;

        public ChangeNamePropertyService()
        {
            // Only Int and Float have titles, so any other variable type leaves the property
            // unchanged.
            _controlNames = new Dictionary<VariableType, string>
            {
                { VariableType.Int, Resources.LibraryElementTitleIntEditor },
                { VariableType.Float, Resources.LibraryElementTitleFloatEditor }
            };
        }

        public void ChangeValue(BasePropertyElement property, VariableType variableType)
        {
            // A null property is skipped in the same way; when a title is found, it is written
            // through SetValue with both flags set to true.
            if (property is not null && _controlNames.TryGetValue(variableType, out string? defaultName))
                property.SetValue(defaultName, true, true);
        }
    }
}
