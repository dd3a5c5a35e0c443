/*
 * RS-485 device model: name, mode, address, comment, the IsElderRegForward and IsElderByteForward
 * flags, status and polling descriptors, variable add and remove events, and a factory for new
 * variable models.
 */
using System;
using System.Collections.Generic;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ProgrammableRelay;
using Jalmenex.General;

namespace Jalmenex.ExternalInterfaces.Interfaces
{
    public interface IRs485DeviceInfo : IVariableDescriptorContainer, IModbusDevice
    {
        /// <summary>
        /// Both events carry the affected variable in ActionEventArgs.
        /// </summary>
        event EventHandler<ActionEventArgs<IRs485VariableInfo>> VariableAdded;
        event EventHandler<ActionEventArgs<IRs485VariableInfo>> VariableRemoved;

        string Name { get; }
        Rs485Mode Mode { get; }
        uint Address { get; }
        string Comment { get; }
        bool IsElderRegForward { get; }
        bool IsElderByteForward { get; }

        IVariableDescriptor StatusVariableDescriptor { get; }
        IVariableDescriptor EnablePollingVariableDescriptor { get; }


        int GetSlotNumber();
        string GetGroupName();
        IRs485VariableInfo CreateVariableModel(VariableType variableType);
    }
}
