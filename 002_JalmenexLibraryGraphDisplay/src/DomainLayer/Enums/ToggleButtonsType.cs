/*
 * Chooses between radio button and check box toggles, each labeled with a localizable description
 * key.
 */
using Jalmenex.LibraryGraphDisplay.Classes;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Enums
{
    public enum ToggleButtonsType
    {
        [LocalizableDescription("RadioButtonName")]
        RadioButton,

        [LocalizableDescription("CheckBoxName")]
        CheckBox
    }
}
