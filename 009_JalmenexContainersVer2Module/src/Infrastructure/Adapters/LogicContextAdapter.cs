/*
 * Connects container parameters to the module host. Reference methods pass the parameter's id,
 * display name, type name and size to the host, tagged with the device instance id given at
 * construction. Reading references also pass the value range. Read, write, reboot and
 * apply-settings go through async host calls that carry ModbusParameter objects built by To. A
 * failed host response is turned into an exception. SelectByParameter sends a writable parameter
 * to the host's input-variable selection and a read-only one to its output-variable selection.
 */
using System.Windows.Forms;
using Jalmenex.ContainersVer2Module.ApplicationLayer;
using Jalmenex.ContainersVer2Module.ApplicationLayer.EthernetSettings;
using Jalmenex.ContainersVer2Module.Properties;
using Jalmenex.DeviceContainersVer2.Entities;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.ContainersVer2Module.Infrastructure.Adapters
{
    internal sealed class LogicContextAdapter : ILogicContextAdapter, ISelectVariable
    {
        private readonly Guid _deviceInstanceUId;
        private readonly IParametersContainerModuleHost _host;

        public LogicContextAdapter(Guid deviceInstanceUId, IParametersContainerModuleHost host)
        {
            _deviceInstanceUId = deviceInstanceUId;
            _host = host;
        }

        public void RemoveVariableReference(Guid variableUniqueId, int parameterUniqueId)
        {
            _host.RemoveVariableReference(variableUniqueId, parameterUniqueId);
        }

        public void AddWritingReferenceToVariable(Guid variableUniqueId,
            string path, string containerName, Parameter parameter)
        {
            // The host takes containerName before path, the reverse of this method's parameter
            // order.
            _host.AddWritingReferenceToVariable(variableUniqueId, containerName, path,
                parameter.UniqueId, parameter.DisplayName, parameter.GetTypeName(),
                parameter.GetTypeSize(), _deviceInstanceUId);
        }

        public void AddReadingReferenceToVariable(Guid variableUniqueId,
            string path, string containerName, Parameter parameter)
        {
            // Unlike writing references, reading references also send the parameter's minimum and
            // maximum values.
            _host.AddReadingReferenceToVariable(variableUniqueId, containerName, path,
                parameter.UniqueId, parameter.DisplayName, parameter.GetMinimumValue(),
                parameter.GetMaximumValue(), parameter.GetTypeName(), parameter.GetTypeSize(), _deviceInstanceUId);
        }

        /// <summary>
        /// Uses the device id argument, not the one stored at construction.
        /// </summary>
        public IVariableDescriptor GetLinkedVariableByParameterId(Guid deviceInstanceUId, int parameterId)
        {
            return _host.GetLinkedVariableByParameterId(deviceInstanceUId, parameterId);
        }

        public void OnParameterNameChanged(Guid variableUniqueId, Parameter parameter)
        {
            _host.ChangeLinkedParameterName(parameter.DisplayName, variableUniqueId, parameter.UniqueId);
        }

        public async Task ReadParameters(IEnumerable<Parameter> parameters)
        {
            // Only parameters that have a Modbus register are requested; the others keep their
            // current Value.
            var modbusParameters = parameters.Where(item => item.GetModbusRegister() != null).ToList();

            // The map lets response items be matched back to their parameters by UniqueId. Two
            // parameters with the same UniqueId make ToDictionary throw.
            var parameterDictionary =
                modbusParameters.ToDictionary(item => item.UniqueId);

            ModbusParameterResponce responce = await _host.ReadParameters(
                new ModbusParameterRequest(modbusParameters.Select(To)));

            // Any non-null error fails the whole read before any value is assigned, so parameters
            // are never partly updated.
            if (responce.Errors.Any(item => item != null))
            {
                throw new ParameterNotReadException(Resources.ReadParametersWithError);
            }

            foreach (var parameter in responce.Parameters)
            {
                // Each returned item must match a requested UniqueId, otherwise the dictionary
                // lookup throws.
                parameterDictionary[parameter.UniqueId].Value = (string)parameter.Value;
            }
        }

        public async Task WriteParameters(IEnumerable<Parameter> parameters, IWin32Window owner)
        {
            // Unlike ReadParameters, every parameter is sent with no register filter. The owner
            // window goes to the host with the request.
            Responce responce = await _host.WriteParameters(new WritingModbusParameterRequest(
                parameters.Select(To), owner));

            // There are two checks: first the per-parameter error list when the response is a
            // ModbusParameterResponce, then the general success flag. A null response passes both
            // checks without throwing.
            if (responce is ModbusParameterResponce modbusParameterResponce &&
                modbusParameterResponce.Errors.Any(item => item != null))
            {
                throw new ParametersNotWrittenException(Resources.WriteParametersWithError);
            }

            if (responce != null && !responce.IsSuccessfully())
            {
                throw new ParametersNotWrittenException(Resources.WriteParametersWithError);
            }
        }

        public async Task RebootDevice(IWin32Window owner)
        {
            // Reboot reuses the apply-settings host call but passes default(ModbusParameter)
            // instead of a converted parameter.
            Responce rebootResponce = await _host.ApplyEthernetSettings(
                new ApplyEthernetSettingsRequest(default(ModbusParameter), owner));

            // The host's ErrorMessage becomes the text of the InvalidOperationException.
            if (!rebootResponce.IsSuccessfully())
            {
                throw new InvalidOperationException(rebootResponce.ErrorMessage);
            }
        }

        public async Task ApplyEthernetSettings(Parameter applyParameter, IWin32Window owner)
        {
            Responce rebootResponce =
                await _host.ApplyEthernetSettings(new ApplyEthernetSettingsRequest(To(applyParameter), owner));

            if (!rebootResponce.IsSuccessfully())
            {
                throw new InvalidOperationException(rebootResponce.ErrorMessage);
            }
        }

        public IVariableDescriptor SelectByParameter(ParameterViewModel parameterViewModel)
        {
            // A parameter the user can write is bound as an input; a read-only one is bound as an
            // output. The current binding is passed along in both cases.
            if (!parameterViewModel.ReadOnly)
            {
                return _host.SelectVariableForInputParameter(parameterViewModel.GetTypeName(),
                    parameterViewModel.GetTypeSize(), parameterViewModel.BindingVariable);
            }

            return _host.SelectVariableForOutputParameter(parameterViewModel.GetTypeName(),
                parameterViewModel.GetTypeSize(), parameterViewModel.BindingVariable);
        }

        private static ModbusParameter To(Parameter p)
        {
            // For EnumValuePointer display types, the type size is divided by 8 and rounded up: 12
            // gives 2, 16 gives 2, 17 gives 3. All other types keep their size unchanged.
            int size = p.DisplayType.Type == typeof(Jalmenex.DeviceContainersVer2.ValueObjects.EnumValuePointer) ?
                (int)Math.Ceiling(p.GetTypeSize() / 8d) :
                p.GetTypeSize();

            return new ModbusParameter(p.UniqueId, Convert.ToInt32(p.GetModbusRegister()),
                p.ValueType.Type, size, p.Value);
        }
    }
}
