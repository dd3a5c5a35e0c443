namespace Jalmenex.InterfaceRs485.Application;

/// <summary>
/// Strips a device's variable-name prefix and postfix, so names can be renamed or numbered anew.
/// </summary>
internal interface IVariableNameFormatter
{
    string GetCleanVariableName(string variableName, string prefix, string postfix);
}
