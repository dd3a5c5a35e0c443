/*
 * Holds a variable's fixed id, emptiness flag and type, plus a renamable name. An instance flagged
 * empty prints the localized empty-variable text instead of its name.
 */
using Jalmenex.GraphicInterfaces;
using Resources = Jalmenex.LibraryGraphDisplay.Properties.Resources;

namespace Jalmenex.LibraryGraphDisplay.ExternalVariables;

internal class ExternalVariable(System.Guid id, string name, bool isEmpty, VariableType type) : IVariable
{
    public System.Guid Id { get; } = id;
    public string Name { get; set; } = name;
    public bool IsEmpty { get; } = isEmpty;
    public VariableType Type { get; } = type;

    public override string ToString()
        => IsEmpty ? Resources.EmptyVariable : Name;
}
