/*
 * A single shared instance stands for "no variable": its Guid is empty, its type is logical, and
 * its localized display name cannot be changed. Setting Name throws NotSupportedException.
 */
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.ExternalVariables;

internal class EmptyVariable : IVariable
{
    private EmptyVariable() { }

    public static IVariable Instance { get; } = new EmptyVariable();

    public System.Guid Id => System.Guid.Empty;

    public string Name
    {
        get => Properties.Resources.EmptyVariable;
        set => throw new System.NotSupportedException();
    }

    public bool IsEmpty => true;

    public VariableType Type => VariableType.Logical;

    public override string ToString()
        => Name;
}
