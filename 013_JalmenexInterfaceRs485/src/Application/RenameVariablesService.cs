/*
 * Replaces a device's variable-name prefix and postfix on every variable, then on the device
 * itself.
 */
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.InterfaceRs485.Models;

namespace Jalmenex.InterfaceRs485.Application;

internal sealed class RenameVariablesService
{
    private readonly IVariableNameFormatter _variableNameFormatter;

    public RenameVariablesService(IVariableNameFormatter variableNameFormatter)
    {
        _variableNameFormatter = variableNameFormatter;
    }

    public void RenameVariables(BaseRs485DeviceModel deviceModel, string newPrefix, string newPostfix)
    {
        foreach (IModbusDeviceVariable variableInfo in deviceModel.GetDeviceVariables())
        {
            var variableName = _variableNameFormatter.GetCleanVariableName(
                variableInfo.Name,
                deviceModel.VariableNamesPrefix,
                deviceModel.VariableNamesPostfix);
            variableInfo.Name = newPrefix + variableName + newPostfix;
        }
        // The device values are updated only after the loop, because each variable's clean name is
        // found by stripping the old prefix and postfix still held here.
        deviceModel.VariableNamesPrefix = newPrefix;
        deviceModel.VariableNamesPostfix = newPostfix;
    }
}
