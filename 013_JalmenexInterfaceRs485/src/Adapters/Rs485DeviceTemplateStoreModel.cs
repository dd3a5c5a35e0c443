/*
 * Serializable form of an RS-485 device template and its variables. From flattens a device
 * snapshot, storing each enum as its int value; CreateDeviceSnapshot and CreateVariableSnapshot
 * turn those ints back into enums and rebuild snapshots. Device fields absent from the template
 * are filled with fixed values when the device is rebuilt, and the device metadata is supplied
 * separately by the caller.
 */
using Jalmenex.ExternalInterfaces;
using Jalmenex.InterfaceRs485.Details;
using Jalmenex.InterfaceRs485.Models;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.InterfaceRs485.Adapters
{
    /// <summary>
    /// Device-level template record holding addressing, byte and register order, polling and timing
    /// settings, and the device's variables.
    /// </summary>
    internal sealed class Rs485DeviceTemplateStoreModel
    {
        public int Version { get; init; }

        public Guid UniqueId { get; init; }

        public uint Address { get; init; }

        public int Rs485Mode { get; init; }

        public bool IsElderRegForward { get; init; }

        public bool IsElderByteForward { get; init; }

        public Rs485VariableStoreModel[] VariableModels { get; init; } = default!;

        public uint Polling { get; init; }

        public uint TimeOut { get; init; }

        public uint Attempts { get; init; }

        public string Comment { get; init; } = default!;

        public Guid StatusVariable { get; init; }

        public Guid EnablePollingVariable { get; init; }

        /// <summary>
        /// Builds the template from a device snapshot; Rs485Mode is stored as an int through
        /// Convert.ToInt32.
        /// </summary>
        internal static Rs485DeviceTemplateStoreModel From(Rs485DeviceSnapshot snapshot)
        {
            return new Rs485DeviceTemplateStoreModel
            {
                Version = snapshot.Version,
                UniqueId = snapshot.UniqueId,
                Rs485Mode = Convert.ToInt32(snapshot.Rs485Mode),
                Address = snapshot.Address,
                IsElderByteForward = snapshot.IsElderByteForward,
                IsElderRegForward = snapshot.IsElderRegForward,
                VariableModels = snapshot.Rs485Variables.Select(item => Rs485VariableStoreModel.From(item.CreateSnapshot())).ToArray(),
                Comment = snapshot.Comment,
                Attempts = snapshot.Attempts,
                Polling = snapshot.Polling,
                EnablePollingVariable = snapshot.EnablePollingVariable,
                StatusVariable = snapshot.StatusVariable,
                TimeOut = snapshot.TimeOut
            };
        }

        /// <summary>
        /// Rebuilds a device snapshot from the template plus metadata read separately, for example
        /// by DeviceMetaDataReader.
        /// </summary>
        public Rs485DeviceSnapshot CreateDeviceSnapshot(DeviceMetaDataSnapshot metaData)
        {
            // Enum.ToObject accepts any int, so a stored number with no matching Rs485Mode member
            // comes back as that raw value without an error.
            var deviceMode = (Rs485Mode)Enum.ToObject(typeof(Rs485Mode), Rs485Mode);
            // Every variable receives the device's mode when its model is built; the Select is
            // deferred, so the models are created when the snapshot enumerates them.
            var variableModels = VariableModels.Select(m => Rs485VariableModel.FromSnapshot(m.CreateVariableSnapshot(), deviceMode));

            // Arguments after EnablePollingVariable are constants: Guid.Empty, false, the given
            // metadata, the stored Version, 0, false, null and null.
            return new Rs485DeviceSnapshot(
                UniqueId,
                Address,
                deviceMode, IsElderRegForward, IsElderByteForward,
                variableModels,
                Polling, TimeOut, Attempts, Comment, StatusVariable,
                EnablePollingVariable, Guid.Empty, false, metaData, Version, 0, false, null, null);
        }
    }

    /// <summary>
    /// Per-variable template record holding register address and count, bit number, read and write
    /// function codes, and links to control variables by Guid.
    /// </summary>
    internal sealed class Rs485VariableStoreModel
    {
        public Guid UniqueId { get; init; }

        public string Name { get; init; } = default!;

        public int DataType { get; init; }

        public uint Register { get; init; }

        public int RegisterCount { get; init; }

        public uint BitNumber { get; init; }

        public int ReadFunction { get; init; }

        public int WriteFunction { get; init; }

        public Guid StartReadingVariable { get; init; }

        public Guid StartWritingVariable { get; init; }

        public Guid RwStatusVariable { get; init; }

        public string Comment { get; init; } = default!;

        public Guid OwnerDeviceId { get; init; }

        /// <summary>
        /// Nullable, so a null from the snapshot is written and restored as null.
        /// </summary>
        public bool? WritedVariableToChanged { get; init; }

        /// <summary>
        /// Copies the snapshot field by field; DataType, ReadFunction and WriteFunction are stored
        /// as ints, and OwnerDevice is stored as OwnerDeviceId.
        /// </summary>
        internal static Rs485VariableStoreModel From(Rs485VariableSnapshot snapshot)
        {
            return new Rs485VariableStoreModel
            {
                UniqueId = snapshot.UniqueId,
                Name = snapshot.Name,
                DataType = Convert.ToInt32(snapshot.DataType),
                Register = snapshot.Register,
                RegisterCount = snapshot.RegisterCount,
                BitNumber = snapshot.BitNumber,
                ReadFunction = Convert.ToInt32(snapshot.ReadFunction),
                WriteFunction = Convert.ToInt32(snapshot.WriteFunction),
                StartReadingVariable = snapshot.StartReadingVariable,
                StartWritingVariable = snapshot.StartWritingVariable,
                RwStatusVariable = snapshot.RwStatusVariable,
                Comment = snapshot.Comment,
                OwnerDeviceId = snapshot.OwnerDevice,
                WritedVariableToChanged = snapshot.WritedVariableToChanged
            };
        }

        public Rs485VariableSnapshot CreateVariableSnapshot()
        {
            // Converts the stored ints back to VariableType, Rs485ReadFunction and
            // Rs485WriteFunction with Enum.ToObject, which does not check that the value is
            // defined.
            return new Rs485VariableSnapshot(UniqueId, Name, (VariableType)Enum.ToObject(typeof(VariableType), DataType), Register, RegisterCount, BitNumber,
                (Rs485ReadFunction)Enum.ToObject(typeof(Rs485ReadFunction), ReadFunction), (Rs485WriteFunction)Enum.ToObject(typeof(Rs485WriteFunction), WriteFunction),
                StartReadingVariable,
                StartWritingVariable, RwStatusVariable, Comment, OwnerDeviceId, WritedVariableToChanged);
        }
    }
}
