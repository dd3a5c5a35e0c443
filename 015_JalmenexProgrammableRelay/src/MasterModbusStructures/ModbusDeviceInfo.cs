/*
 * Describes one Modbus slave for the serialized master image: a 16-byte name, pointers to its
 * enable and status variables, option bits and a pointer to its request array. Analyze asks the
 * device description for the enable and status variables and has each request resolve its own.
 * Build then converts these to global buffer addresses and writes the request array.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BingoSerialization;
using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelay.Helper;
using Jalmenex.ProgrammableRelay.Interfaces;

namespace Jalmenex.ProgrammableRelay.MasterModbusStructures
{
	internal sealed class ModbusDeviceInfo
	{
		public ModbusDeviceInfo(IModbusDeviceInfo deviceInfo, IVariableSource managerVariables,
			IGeneratorFacade generatorFacade, CompositeGenerator generator)
		{
			m_DeviceInfo = deviceInfo;
			m_ManagerGlobalVariables = generator.GlobalVariableDictionary;
			m_GeneratorFacade = generatorFacade;
			m_RequestInfos = new List<ModbusRequestInfo>(deviceInfo.GetModbusVariables()
				.Where(item => managerVariables.IsUsed(item.VariableId))
				.Select(item => new ModbusRequestInfo(item, m_ManagerGlobalVariables)));
			// The name always takes 16 bytes in code page 1251: shorter names are padded with
			// spaces, and longer ones are cut to their first 16 characters.
			m_Name = new byte[16];
			string str = deviceInfo.Name.PadRight(16, ' ');
			Encoding encoding = Encoding.GetEncoding(1251);
			encoding.GetBytes(str, 0, 16, m_Name, 0);
			m_CountRequest = (byte)m_RequestInfos.Count;
			// Bit 0 marks the high byte first and bit 1 the high register first, so a device with
			// both set stores 3.
			m_ModbusOptions = (byte)((m_DeviceInfo.IsElderByteForward ? 1 : 0) | (m_DeviceInfo.IsElderRegForward ? 2 : 0));
		}

		internal void Analyze(ISeries200BuilderFacade builderFacade)
		{
			m_EnableVariable = m_DeviceInfo.GetEnablePollingRealVariable(builderFacade);
			m_StatusVariable = m_DeviceInfo.GetStatusRealVariable(builderFacade);
			foreach (var info in m_RequestInfos)
				info.Analyze(builderFacade);
		}

		internal void Build(Stream stream, ref int address, ProgramCode program)
		{
			var bingo = m_GeneratorFacade.CreateBingo(stream);
			m_AddressRequestArray = bingo.AllocateObject(m_RequestInfos, ref address, m_GeneratorFacade.Architecture.Alignment);

			// A missing enable or status variable leaves its pointer at 0.
			if (m_EnableVariable != null)
				m_Enable = m_ManagerGlobalVariables.GetAddressInGlobalBuffer(m_EnableVariable);

			if (m_StatusVariable != null)
				m_StatusDevice = m_ManagerGlobalVariables.GetAddressInGlobalBuffer(m_StatusVariable);
			
			// Requests fill their pointer fields before the array reserved above is written.
			foreach (var info in m_RequestInfos)
				info.Build(stream, ref address, program);
			bingo.Write(m_RequestInfos);
		}

		private byte[] m_Name;
		[BingoField(BingoFieldType.Pointer)]
		private int m_StatusDevice;
		[BingoField(BingoFieldType.Pointer)]
		private int m_Enable;
		private ushort m_Period;
		private ushort m_Timeout;
		private byte m_Repeat;
		private byte m_ModbusOptions;
		private byte m_AddressDevice;
		private byte m_CountRequest;
		[BingoField(BingoFieldType.Pointer)]
		private int m_AddressRequestArray;

		[BingoIgnoreField] private readonly GlobalVariableDictionary m_ManagerGlobalVariables;
		[BingoIgnoreField] private readonly IGeneratorFacade m_GeneratorFacade;
		[BingoIgnoreField] private readonly List<ModbusRequestInfo> m_RequestInfos;
		[BingoIgnoreField] private readonly IModbusDeviceInfo m_DeviceInfo;
		[BingoIgnoreField] private IRealVariable m_EnableVariable;
		[BingoIgnoreField] private IRealVariable m_StatusVariable;
	}
}
