using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.DynamicStrings;

/// <summary>
/// Holds the rows of a string group, which the uniqueness check looks through.
/// </summary>
public interface IDynamicStringsContainer
{
    IEnumerable<StringGroupItemViewModel> CurrentDynamicStrings { get; }
}
