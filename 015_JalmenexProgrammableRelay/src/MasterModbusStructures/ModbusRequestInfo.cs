/*
 * Describes one Modbus read or write request in the master image. The constructor packs the
 * variable's type code, bit index, function codes, flag bits and start register. Analyze looks up
 * the data variable and the optional start-reading, start-writing and status variables by id.
 * Build turns them into global buffer addresses for the pointer fields.
 */
using System;
using System.IO;
using BingoSerialization;
using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelay.Interfaces;

namespace Jalmenex.ProgrammableRelay.MasterModbusStructures
{
	/// <summary>
	/// Values match the type codes the constructor stores in the low nibble of m_VarTypeAndBit.
	/// </summary>
	enum ModbusVariableType
	{
		Bit = 0,

		Word = 1,

		Dword = 2
	}

	internal sealed class ModbusRequestInfo
	{
		internal ModbusRequestInfo(IModbusVariableInfo variableInfo, GlobalVariableDictionary globalVariables)
		{
			m_VariableInfo = variableInfo;
			m_GlobalVariables = globalVariables;

			var varType = variableInfo.Type;
			int regCount = variableInfo.GetRegisterCount();

			// A one-register Long gets code 1, and a Float or two-register Long gets code 2. A
			// Bool gets code 0 with its bit index in the high nibble, so bit 5 gives 0x50. Any
			// other type or register count throws NotSupportedException.
			if (varType == VariableType.Long && regCount == 1)
				m_VarTypeAndBit = 1;
			else if ((varType == VariableType.Float) || ((varType == VariableType.Long) && (regCount == 2)))
				m_VarTypeAndBit = 2;
			else if (varType == VariableType.Bool)
				m_VarTypeAndBit = (byte)((0) | (variableInfo.Bit << 4));
			else
				throw new NotSupportedException(string.Format(Properties.Resources.TypeNotDefined, varType));

			m_ReadFunction = variableInfo.GetReadFunction();
			m_WriteFunction = variableInfo.GetWriteFunction();

			// Bit 0x01 is set when a read function is given. Bit 0x04 is set when a write function
			// is given and the variable is written on change, so read 3 and write 6 with that
			// option give 0x05.
			m_Timer = (byte)(
				(m_ReadFunction > 0 ? 0x01 : 0) |
				(m_WriteFunction > 0
					? variableInfo.WritedVariableToChanged
						? 0x04
						: 0
					: 0)
				);
			m_Quantity = 1;
			m_StartRegister = (ushort)variableInfo.GetRegisterNumber();
		}

		internal void Analyze(ISeries200BuilderFacade builderFacade)
		{
			var evRead = m_VariableInfo.StartReadingVariableDescriptor;
			if (evRead != null)
				m_EvReadVariable = builderFacade.GetVariable(evRead.UniqueId);

			var evWrite = m_VariableInfo.StartWritingVariableDescriptor;
			if (evWrite != null)
				m_EvWriteVariable = builderFacade.GetVariable(evWrite.UniqueId);

			var status = m_VariableInfo.RwStatusVariableDescriptor;
			if (status != null)
				m_StatusVariable = builderFacade.GetVariable(status.UniqueId);

			m_DataVariable = builderFacade.GetVariable(m_VariableInfo.VariableId);
			// The data variable is required, unlike the optional event and status variables.
			if (m_DataVariable == null)
				throw new InvalidOperationException(string.Format(Properties.Resources.VariableNotDefined,
					m_VariableInfo));
		}

		internal void Build(Stream stream, ref int address, ProgramCode program)
		{
			// Variables that were not resolved leave their pointers at 0.
			if (m_DataVariable != null)
				m_Data = m_GlobalVariables.GetAddressInGlobalBuffer(m_DataVariable);

			if (m_EvReadVariable != null)
				m_EvRead = m_GlobalVariables.GetAddressInGlobalBuffer(m_EvReadVariable);

			if (m_EvWriteVariable != null)
				m_EvWrite = m_GlobalVariables.GetAddressInGlobalBuffer(m_EvWriteVariable);

			if (m_StatusVariable != null)
				m_Status = m_GlobalVariables.GetAddressInGlobalBuffer(m_StatusVariable);
		}

		private byte m_VarTypeAndBit;
		private byte m_ReadFunction;
		private byte m_WriteFunction;
		private byte m_Timer;
		[BingoField(BingoFieldType.Pointer)]
		private int m_EvRead;
		[BingoField(BingoFieldType.Pointer)]
		private int m_EvWrite;
		[BingoField(BingoFieldType.Pointer)]
		private int m_Status;
		[BingoField(BingoFieldType.Pointer)]
		private int m_Data;
		private ushort m_Quantity;
		private ushort m_StartRegister;

		[BingoIgnoreField] private readonly GlobalVariableDictionary m_GlobalVariables;
		[BingoIgnoreField] private readonly IModbusVariableInfo m_VariableInfo;
		[BingoIgnoreField] private Jalmenex.General.Interfaces.IRealVariable m_DataVariable;
		[BingoIgnoreField] private Jalmenex.General.Interfaces.IRealVariable m_EvReadVariable;
		[BingoIgnoreField] private Jalmenex.General.Interfaces.IRealVariable m_EvWriteVariable;
		[BingoIgnoreField] private Jalmenex.General.Interfaces.IRealVariable m_StatusVariable;
	}
}
