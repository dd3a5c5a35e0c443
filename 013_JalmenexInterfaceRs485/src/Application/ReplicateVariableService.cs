/*
 * Creates numbered copies of one device variable at stepped register or bit addresses. Replicate
 * first checks that none of the generated names already exists on the device; if one does, it
 * shows a message and adds nothing. Otherwise GetCloneVariableModels produces clones checked
 * against the variable validator, and each clone is registered with the host's variable
 * controller. Names are built as device prefix, then clean base name, then number, then device
 * postfix.
 */
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ExternalInterfaces.Validators;
using Jalmenex.InterfaceRs485.Models;
using Jalmenex.InterfaceRs485.Properties;
using Jalmenex.ProgrammableRelay;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Jalmenex.InterfaceRs485.Application;

internal sealed class ReplicateVariableService
{
    private readonly IModuleInterfaceHost _moduleInterfaceHost;
    private readonly IValidatorChain _validator;
    private readonly IVariableNameFormatter _variableNameFormatter;

    public ReplicateVariableService(
        IModuleInterfaceHost moduleInterfaceHost, 
        IValidatorChain validator,
        IVariableNameFormatter variableNameFormatter)
    {
        _moduleInterfaceHost = moduleInterfaceHost;
        _validator = validator;
        _variableNameFormatter = variableNameFormatter;
    }

    public void Replicate(
        Rs485VariableModel variableInfo,
        BaseRs485DeviceModel deviceModel, 
        string baseVariableName, 
        uint startNumber, 
        uint quantity, 
        uint step)
    {
        // Check exists names

        if(CheckNameMatches(deviceModel, quantity, startNumber, baseVariableName))
        {
            _moduleInterfaceHost.ShowMessage(Resources.VariableNameExists, MessageBoxButtons.OK, JalmenexSystemImages.Exclamation);
            return;
        }
            
        // Add clone variables
        var variableController = _moduleInterfaceHost.GetVariableCollectionController();
        // ToArray runs the whole generator, including its validation, before the first clone is
        // added. If generation stops early, the clones produced so far are still added.
        foreach (IRs485VariableInfo variable in GetCloneVariableModels(deviceModel, variableInfo, quantity, startNumber, baseVariableName, step).ToArray())
        {
            variableController.AddVariableDescriptorFromModel(deviceModel, variable);
        }
    }

    /// <summary>
    /// For example, prefix "D_", clean name "Temp", empty postfix, startNum 5 and quantity 2 check
    /// "D_Temp5" and "D_Temp6". The comparison is case-sensitive under the current culture, and
    /// quantity 0 returns false.
    /// </summary>
    private bool CheckNameMatches(BaseRs485DeviceModel deviceModel, uint quantity, uint startNum, string baseName)
    {
        var prefix = deviceModel.VariableNamesPrefix;
        var postfix = deviceModel.VariableNamesPostfix;

        var cleanName = _variableNameFormatter.GetCleanVariableName(baseName, prefix, postfix);

        for (uint i = 0; i < quantity; i++)
        {
            var nameNumber = startNum + i;
            var newVarName = prefix + cleanName + nameNumber + postfix;
            if (deviceModel.GetDeviceVariables().Any(v => string.Equals(v.Name, newVarName, System.StringComparison.CurrentCulture)))
                return true;
        }
        return false;
    }

    private IEnumerable<IRs485VariableInfo> GetCloneVariableModels(
        BaseRs485DeviceModel deviceModel,
        IRs485VariableInfo sourceVariableInfo,
        uint copyNumbers,
        uint startNumber,
        string nameTemplate,
        uint step)
    {	
        var validatorChain = _validator.GetVariableValidator();
        var validationRequest = new Rs485Request(Rs485ValidatingParameter.Register);
        var nameValidationRequest = new Rs485Request(Rs485ValidatingParameter.Name);

        var prefix = deviceModel.VariableNamesPrefix;
        var postfix = deviceModel.VariableNamesPostfix;
        nameTemplate = _variableNameFormatter.GetCleanVariableName(nameTemplate, prefix, postfix);

        // i counts attempted positions, registerNumber counts accepted copies; the loop ends
        // after copyNumbers valid copies, an invalid name or a register beyond the 16-bit
        // Modbus address range stops it through yield break.
        for (uint i = 0, registerNumber = 0; registerNumber < copyNumbers; i++)
        {
            // The offset uses i, not registerNumber, so a position rejected by the register check
            // is skipped while the name number, taken from registerNumber, stays consecutive.
            uint register = sourceVariableInfo.Register;
            uint bit = sourceVariableInfo.Bit;

            // Bit addresses carry into the register. Source register 10, bit 14, step 1 gives bit
            // 15 at i = 0, then bit 16 at i = 1, which becomes register 11, bit 0.
            if (sourceVariableInfo.Type == VariableType.Bit)
            {
                bit += step * (i + 1);
                if (bit > 15)
                {
                    register += (bit / 16);
                    bit %= 16;
                }
            }
            else register += step * (i + 1);
            if (register > ushort.MaxValue)
                yield break;
            var clone = ((Rs485VariableModel)sourceVariableInfo).Clone() as IRs485VariableInfo;

            clone.Name = prefix + nameTemplate + (startNumber + registerNumber).ToString() + postfix;
            clone.Register = register;
            clone.Bit = bit;

                
            // A register rejection only skips this position; a name rejection ends the whole
            // series.
            if (validatorChain.IsValid(register, clone, validationRequest))
            {
                if (!validatorChain.IsValid(register, clone, nameValidationRequest))
                    yield break;
                yield return clone;
                registerNumber++;
            }
        }
    }
}
