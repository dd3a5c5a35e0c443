/*
 * A criterion carrying one VariableType, set once in the constructor and readable through a
 * get-only property.
 */
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.Criteria;

public class VariableTypeCriteria : BaseCriteria
{
    public VariableType VariableType { get; }

    public VariableTypeCriteria(VariableType variableType)
    {
        VariableType = variableType;
    }
}
