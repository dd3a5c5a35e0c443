/*
 * Supplies an IVariableSelector through a method call.
 */
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;

public interface IVariableSelectorProvider
{
    IVariableSelector GetVariableSelector();
}
