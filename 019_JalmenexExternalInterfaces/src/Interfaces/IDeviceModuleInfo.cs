/*
 * Describes a device module: a settable name and slot number, read-only counts of analog and
 * discrete inputs and outputs, and Guid lists for its inputs and outputs.
 */
using System;
using System.Collections.Generic;

namespace Jalmenex.ExternalInterfaces.Interfaces
{
    public interface IDeviceModuleInfo
    {
        String ModuleName { get; set; }

        UInt32 SlotNumber { get; set; }

        Int32 AnalogInputCount { get; }

        Int32 DiscreteInputCount { get; }

        Int32 AnalogOutputCount { get; }

        Int32 DiscreteOutputCount { get; }

        IList<Guid> InputIdentificators { get; }

        IList<Guid> OutputIdentificators { get; }
    }
}
