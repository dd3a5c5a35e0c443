/*
 * Lists the radio button and check box styles for toggle buttons, each with a localized display
 * name.
 */
using Jalmenex.LibraryGraphDisplay.Classes;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;

public enum ToggleButtonsType
{
    [LocalizableDescription(nameof(LocalizationStrings.RadioButtonName))]
    RadioButton,
    [LocalizableDescription(nameof(LocalizationStrings.CheckBoxName))]
    CheckBox
}
