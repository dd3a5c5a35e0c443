/*
 * Builds the binary image of a Modbus master configuration with Bingo serialization. The
 * constructor wraps each IModbusDeviceInfo in a ModbusDeviceInfo, and each of those keeps only the
 * variables the manager reports as used. Analyze resolves every device's variables, then Build
 * writes this header, the device array and the request data. Analyze has to run first, because
 * Build turns the resolved variables into global buffer addresses.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using BingoSerialization;
using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelay.Helper;
using Jalmenex.ProgrammableRelay.Interfaces;

namespace Jalmenex.ProgrammableRelay.MasterModbusStructures
{
	public sealed class MasterModbusInfo
	{
		public int  SlotNumber
		{
			get { return m_SlotNumber; }
			set { m_SlotNumber = value; }
		}

		public MasterModbusInfo(IEnumerable<IModbusDeviceInfo> deviceInfos, IVariableSource managerVariables,
			IGeneratorFacade generatorFacade, CompositeGenerator compositeGenerator)
		{
			if (managerVariables == null) throw new ArgumentNullException("managerVariables");
			m_GeneratorFacade = generatorFacade ?? throw new ArgumentNullException("generatorFacade");

			m_DeviceInfos = deviceInfos.Select(item => new ModbusDeviceInfo(item, managerVariables, generatorFacade, 
				compositeGenerator)).ToList();
			m_DeviceCount = (byte)m_DeviceInfos.Count;
		}

		public void Analyze(ISeries200BuilderFacade builderFacade)
		{
			foreach (var info in m_DeviceInfos)
				info.Analyze(builderFacade);
		}

		internal void Build(Stream stream, ref int address, ProgramCode program)
		{
			var bingo = m_GeneratorFacade.CreateBingo(stream);
			int alignment = m_GeneratorFacade.Architecture.Alignment;
			bingo.AllocateObject(this, ref address, alignment);
			// The device array is reserved right after this header, and its address is stored in
			// the header's pointer field before the header is written.
			m_AddressDeviceArray = bingo.AllocateObject(m_DeviceInfos, ref address, alignment);
			bingo.Write(this);

			// Devices build into a separate stream first, so their pointer fields are set before
			// the device array is written; their request data is then appended after that array.
			using (var tempStream = new MemoryStream())
			{
				foreach (var info in m_DeviceInfos)
					info.Build(tempStream, ref address, program);
				bingo.Write(m_DeviceInfos);

				tempStream.WriteTo(stream);
			}
		}

		private ushort m_Delay;
		private byte m_ModbusMode;

		private byte m_DeviceCount;
		[BingoField(BingoFieldType.Pointer)]
		private int m_AddressDeviceArray;
		[BingoIgnoreField] private readonly List<ModbusDeviceInfo> m_DeviceInfos;
		[BingoIgnoreField] private int m_SlotNumber;
		[BingoIgnoreField] private readonly IGeneratorFacade m_GeneratorFacade;
	}
}
