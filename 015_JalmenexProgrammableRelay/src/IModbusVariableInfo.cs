/*
 * One Modbus-exchanged variable: its type, bit, id, the descriptors for start reading, start
 * writing and read/write status, a written-on-change flag, and its register count, read and write
 * function codes and register number.
 */
using System;
using Jalmenex.General.Interfaces;

namespace Jalmenex.ProgrammableRelay
{
    public interface IModbusVariableInfo
    {
        VariableType Type { get; }

        uint Bit { get; }

        Guid VariableId { get; }

        IVariableDescriptor StartReadingVariableDescriptor { get; }

        IVariableDescriptor StartWritingVariableDescriptor { get; }

        IVariableDescriptor RwStatusVariableDescriptor { get; }

        bool WritedVariableToChanged { get; }

        int GetRegisterCount();

        byte GetReadFunction();

        byte GetWriteFunction();

        uint GetRegisterNumber();
    }
}
