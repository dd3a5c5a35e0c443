using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.DynamicStrings;

/// <summary>
/// A row is valid while no other row of its group is bound to the same variable value.
/// </summary>
public sealed class VariableValueMustBeUniqueValidator
{
    private readonly IDynamicStringsContainer _container;

    public VariableValueMustBeUniqueValidator(IDynamicStringsContainer container)
    {
        _container = container;
    }

    public bool IsValid(StringGroupItemViewModel item) =>
        _container.CurrentDynamicStrings.All(row => ReferenceEquals(row, item) || row.BindedVariableValue != item.BindedVariableValue);
}
