/*
 * Records the settings of an RS-485 interface as a fixed set of values: identity, version, line
 * settings (protocol, speed, stop bits, parity, data bits, timeout), slot, mode and its devices.
 * Every property is get-only and assigned once in the constructor.
 */
using Jalmenex.ExternalInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using static Jalmenex.ProgrammableRelay.ModbusDefinitions;

namespace Jalmenex.InterfaceRs485.Models
{
    public sealed class Rs485InterfaceSnapshot
    {
        public Guid UniqueId { get; }
        public uint Version { get; }
        /// <summary>
        /// Holds the device model objects themselves. The array is a fresh shallow copy, so the
        /// elements are shared with the caller.
        /// </summary>
        public IModelInfo[] Devices { get; }
        public string Description { get; }
        public string Comment { get; }
        public uint SlotNumber { get; }
        public Rs485Mode Rs485Mode { get; }
        public Rs485Protocol Protocol { get; }
        public Rs485Speed Speed { get; }
        public Rs485StopBitsCount StopBitCount { get; }
        public Rs485Parity Parity { get; }
        public Rs485DataBits DataBits { get; }
        public uint Timeout { get; }
        public bool IsModified { get; }

        public Rs485InterfaceSnapshot(
            Guid uniqueId,
            uint version,
            IEnumerable<IModelInfo> devices,
            string description,
            string comment,
            uint slotNumber,
            Rs485Mode rs485Mode,
            Rs485Protocol protocol,
            Rs485Speed speed,
            Rs485StopBitsCount stopBitCount,
            Rs485Parity parity,
            Rs485DataBits dataBits,
            uint timeout,
            bool isModified)
        {
            // Copying with ToArray keeps the device list fixed even if the source collection
            // changes later. A null devices argument throws before any other field is set.
            Devices = devices.ToArray();
            Version = version;
            UniqueId = uniqueId;
            Description = description;
            Comment = comment;
            SlotNumber = slotNumber;
            Rs485Mode = rs485Mode;
            Protocol = protocol;
            Speed = speed;
            StopBitCount = stopBitCount;
            Parity = parity;
            DataBits = dataBits;
            Timeout = timeout;
            IsModified = isModified;
        }
    }
}
