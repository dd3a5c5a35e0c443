/*
 * Captures an RS-485 device's settings and its variables as a fixed set of values that can be
 * saved and later turned back into a device model. Links to other objects (status variable,
 * polling-enable variable, parent model) are held as Guids, so the snapshot holds no references to
 * live models for them. Only the variables are kept as model objects, copied into an array when
 * the snapshot is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.ExternalInterfaces;

namespace Jalmenex.InterfaceRs485.Models
{
    public sealed class Rs485DeviceSnapshot
    {
        /// <summary>
        /// Version is set from the sixteenth constructor argument, not the first. The argument
        /// order differs from the property order, so named arguments make mismatches visible.
        /// </summary>
        public int Version { get; }
        public Guid UniqueId { get; }

        public uint Address { get; }
        public ushort RegistersPerRequestCount { get; }
        public bool UseGroupRequests { get; }
        public Rs485Mode Rs485Mode { get; }
        public bool IsElderRegForward { get; }
        public bool IsElderByteForward { get; }
        /// <summary>
        /// Holds model objects, not variable snapshots. The array is a new copy, but its elements
        /// are the same instances that were passed in.
        /// </summary>
        public Rs485VariableModel[] Rs485Variables { get; }
        public uint Polling { get; }
        public uint TimeOut { get; }
        public uint Attempts { get; }
        public string Comment { get; }

        public Guid StatusVariable { get; }
        public Guid EnablePollingVariable { get; }
        public Guid ParentModel { get; }
        public bool IsModified { get; }

        public DeviceMetaDataSnapshot MetaData { get; }
        public string VariableNamesPrefix { get; }
        public string VariableNamesPostfix { get; }

        public Rs485DeviceSnapshot(Guid uniqueId,
         uint address,
         Rs485Mode rs485Mode,
         bool isElderRegForward,
         bool isElderByteForward,
         IEnumerable<Rs485VariableModel> rs485Variables,
         uint polling,
         uint timeOut,
         uint attempts,
         string comment,
         Guid statusVariable,
         Guid enablePollingVariable,
         Guid parentModel,
         bool isModified,
         DeviceMetaDataSnapshot metaData,
         int version,
         ushort registersPerRequestCount,
         bool useGroupRequests,
         string variableNamesPrefix,
         string variableNamePostfix)
        {
            UniqueId = uniqueId;
            Address = address;
            Rs485Mode = rs485Mode;
            IsElderRegForward = isElderRegForward;
            IsElderByteForward = isElderByteForward;
            // ToArray fixes the variable set at construction time, so later changes to the source
            // sequence do not reach the snapshot. A null sequence throws here.
            Rs485Variables = rs485Variables.ToArray();
            Polling = polling;
            TimeOut = timeOut;
            Attempts = attempts;
            Comment = comment;
            StatusVariable = statusVariable;
            EnablePollingVariable = enablePollingVariable;
            ParentModel = parentModel;
            IsModified = isModified;
            MetaData = metaData;
            Version = version;
            RegistersPerRequestCount = registersPerRequestCount;
            UseGroupRequests = useGroupRequests;
            VariableNamesPrefix = variableNamesPrefix;
            // The parameter is named variableNamePostfix (singular) but fills
            // VariableNamesPostfix.
            VariableNamesPostfix = variableNamePostfix;
        }
    }
}
