using System.Windows.Forms;

namespace Jalmenex.ExternalInterfaces.Interfaces {
    /// <summary>
    /// One container parameter as the host reads or writes it over Modbus.
    /// </summary>
    public class ModbusParameter {
        public int UniqueId { get; }
        public int Register { get; }
        public System.Type ValueType { get; }
        public int Size { get; }
        public object Value { get; }

        public ModbusParameter(int uniqueId, int register, System.Type valueType, int size, object value) {
            UniqueId = uniqueId;
            Register = register;
            ValueType = valueType;
            Size = size;
            Value = value;
        }
    }

    public class ModbusParameterRequest {
        public IEnumerable<ModbusParameter> Parameters { get; }

        public ModbusParameterRequest(IEnumerable<ModbusParameter> parameters) {
            // ToList enumerates the source once, here. Later reads see this copy, not a lazy
            // sequence.
            Parameters = parameters.ToList();
        }
    }

    public class WritingModbusParameterRequest : ModbusParameterRequest {
        public IWin32Window Owner { get; }

        public WritingModbusParameterRequest(IEnumerable<ModbusParameter> parameters, IWin32Window owner) : base(parameters) {
            Owner = owner;
        }
    }

    /// <summary>
    /// A null Parameter asks the device only to reboot.
    /// </summary>
    public class ApplyEthernetSettingsRequest {
        public ModbusParameter Parameter { get; }
        public IWin32Window Owner { get; }

        public ApplyEthernetSettingsRequest(ModbusParameter parameter, IWin32Window owner) {
            Parameter = parameter;
            Owner = owner;
        }
    }

    public class Responce {
        public string ErrorMessage { get; }

        /// <summary>
        /// A null message, the default, means success.
        /// </summary>
        public Responce(string errorMessage = null) {
            ErrorMessage = errorMessage;
        }

        /// <summary>
        /// Only null means success. An empty message counts as a failure.
        /// </summary>
        public bool IsSuccessfully() => ErrorMessage == null;
    }

    /// <summary>
    /// Errors holds one entry a parameter, null where it was read or written.
    /// </summary>
    public class ModbusParameterResponce : Responce {
        public IEnumerable<ModbusParameter> Parameters { get; }
        public IEnumerable<string> Errors { get; }

        public ModbusParameterResponce(IEnumerable<ModbusParameter> parameters, IEnumerable<string> errors, string errorMessage = null) : base(errorMessage) {
            // Both sequences are copied once. Errors lines up with Parameters by position, so both
            // must have the same order.
            Parameters = parameters.ToList();
            Errors = errors.ToList();
        }
    }

    public class AutoParamData {
        public int StartModbusRegister { get; }
        public int ExpOffset { get; }

        public AutoParamData(int startModbusRegister, int expOffset) {
            StartModbusRegister = startModbusRegister;
            ExpOffset = expOffset;
        }
    }

    /// <summary>
    /// A parameter value that differs from the description's default.
    /// </summary>
    public class DescriptionNodeValueData {
        public int ParameterId { get; }
        public string PropertyName { get; }
        public string Value { get; }

        public DescriptionNodeValueData(int parameterId, string propertyName, string value) {
            ParameterId = parameterId;
            PropertyName = propertyName;
            Value = value;
        }
    }
}
