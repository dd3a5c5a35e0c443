/*
 * Immutable copy of a VariableDescription, with its getter descriptor flattened into type and
 * argument strings. CreateSnapshot stores the raw group, description and display name rather than
 * the culture-selected text that the description's getters return. The constructor that takes a
 * snapshot rebuilds the description from it.
 */
namespace Jalmenex.ProgrammableRelay
{
    public sealed class VariableDescriptionSnapshot
    {
        public string Name { get; }
        public string GroupName { get; }
        public string Description { get; }
        public VariableType VariableType { get; }
        public bool IsReadOnly { get; }
        public string DisplayName { get; }
        public string VariableGetterType { get; }
        public string VariableGetterArguments { get; }

        public VariableDescriptionSnapshot(string name, string groupName, string description, VariableType variableType, bool isReadOnly, string displayName, string variableGetterType, string variableGetterArguments)
        {
            Name = name;
            GroupName = groupName;
            Description = description;
            VariableType = variableType;
            IsReadOnly = isReadOnly;
            DisplayName = displayName;
            VariableGetterType = variableGetterType;
            VariableGetterArguments = variableGetterArguments;
        }
    }
}
