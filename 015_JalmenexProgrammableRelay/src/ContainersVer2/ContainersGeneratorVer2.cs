/*
 * Builds the Ver2 logic container image. RAM is allocated first. A sync table and the container
 * object are laid out, the compiled program logic is appended, the container's size field is
 * patched, and the result is padded to the architecture alignment. A copy of the bytes is kept and
 * a CRC32 is computed over them before they are copied to the output stream. Initialize must run
 * before Build, because it picks the single ILogicContainer that Build and BuildPartLogic use.
 * Input and output variables come from the shared generator logic plus device-extension module
 * variables, and each Boolean one is switched to temporal storage as it is enumerated.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Jalmenex.General;

using Jalmenex.ProgrammableRelay.ContainersVer2.Events;
using Jalmenex.ProgrammableRelay.Exceptions;
using Jalmenex.ProgrammableRelay.Factories;
using Jalmenex.ProgrammableRelay.Generators;
using Jalmenex.ProgrammableRelay.Helper;
using Jalmenex.ProgrammableRelay.Interfaces;
using Jalmenex.ProgrammableRelay.Properties;

namespace Jalmenex.ProgrammableRelay.ContainersVer2
{
	public sealed class ContainersGeneratorVer2 : CompositeGenerator
	{
		#region Поля

		/// <summary>
		/// Copy of the last built container image; null until Build runs, which is what
		/// GetLogicContainerData checks.
		/// </summary>
		private IList<Byte> _logicContainerData;
		private ILogicContainer _logicContainer;
		/// <summary>
		/// Device modules whose extension input and output variables are appended to the
		/// generator's own.
		/// </summary>
		private readonly IEnumerable<(DeviceDescription DeviceDescription, IDeviceModuleInfo DeviceModuleInfo)> _moduleDescriptions;
		private readonly IUserInterfaceFacade _userInterfaceFacade;

		#endregion

		#region Конструктор

		public ContainersGeneratorVer2(BaseGeneratorParametersFactory parametersFactory,
			BaseMemoryManager memoryManager, IGeneratorFacade generatorFacade,
			IEnumerable<(DeviceDescription DeviceDescription, IDeviceModuleInfo DeviceModuleInfo)> deviceModules, IUserInterfaceFacade userInterfaceFacade)
			: base(parametersFactory, generatorFacade, memoryManager, new DetermineVariableStorageByReferences())
		{
			_moduleDescriptions = deviceModules ?? throw new ArgumentNullException(nameof(deviceModules));
			_userInterfaceFacade = userInterfaceFacade ?? throw new ArgumentNullException(nameof(userInterfaceFacade));
		}

		#endregion

		#region Методы

		public override void Initialize()
		{
			base.Initialize();
			// Single throws unless there is exactly one ILogicContainer among the containers, so a
			// device description with none or several fails here.
			_logicContainer = GetContainers().OfType<ILogicContainer>().Single();
		}

		protected internal override Int32 BuildPartLogic(MemoryStream streamLogic, Int32 currentAddress, IVariableAddressPacker variableDescriptorPacker)
		{
			// The base call receives the program descriptor's size as its starting address, and
			// currentAddress is added to its result; e.g. a base result of 40 with currentAddress
			// 256 returns 296.
			return base.BuildPartLogic(streamLogic, Bingo.SizeOf(_logicContainer.ProgramDescriptor, architecture), variableDescriptorPacker) + currentAddress;
		}

		public override void CalculatePrHandlerCrc(IList<Byte> data, UInt32 initValue)
		{
			// The CRC is stored on the shared generator logic, and the raised event is built from
			// that stored value.
			_generatorLogic._prHandlerCrc = CheckSumCrc32.CheckSumStm32(data, 0, data.Count, initValue);
			DomainEvents.RaiseWithDeferredCreation(
				() => new ProgramCrcCalculatedEvent(_generatorLogic._prHandlerCrc.Value));
		}

		public IList<Byte> GetLogicContainerData()
		{
			if (_logicContainerData == null)
			{
				// Reached when Build has not yet run on this instance.
				throw new InvalidOperationException(Resources.ShouldRunToBuild);
			}
			return _logicContainerData;
		}

		public override Int32 Build(MemoryStream stream, Int32 startingAddress, IVariableAddressPacker variableDescriptorPacker)
		{
			var alignment = architecture.Alignment;
			// Seeks to the end before padding, because the stream position may have been moved
			// back for the size patch; the padding brings the length up to the next alignment
			// boundary.
			void AlignStreamLength(Stream streamData)
			{
				var padding = Bingo.GetPadding((Int32)streamData.Length, alignment);
				streamData.Seek(0, SeekOrigin.End);
				Bingo.WritePadding(streamData, padding);
			}

			// RAM allocation runs before layout, so variable addresses exist before the logic that
			// refers to them is emitted.
			_managerRam.RunAllocateGlobal();
			_managerRam.RunAllocateMemory();
			var address = startingAddress;
			// Logic is placed relative to the flash manager's starting address, not to
			// startingAddress.
			var startingAddressLogic = _flashManager.StartingAddress;
			using var streamPRHandler = new MemoryStream();
			using var streamLogicContainer = new MemoryStream();
			var bingo = new Bingo(streamLogicContainer, architecture);
			// address advances by ref through the sync table, container object and logic, so the
			// returned value is the next free address after the whole container.
			_logicContainer.BuildSyncTable(bingo, ref address);
			var offset = bingo.AllocateObject(_logicContainer, ref address, architecture.Alignment);
			// BuildLogic hands back a delegate that is invoked only after the container object is
			// written, so the logic bytes follow it in streamLogicContainer.
			var buildPartLogic = BuildLogic(streamPRHandler, ref address, architecture.Alignment, variableDescriptorPacker);
			bingo.Write(_logicContainer);
			buildPartLogic(streamLogicContainer, startingAddressLogic);
			// Goes back to the container's offset and writes the stream length as a 4-byte Int32
			// at the container's size-field offset; this length is taken before the alignment
			// padding is added.
			bingo.Position = offset;
			bingo.Insert(BitConverter.GetBytes((Int32)streamLogicContainer.Length), _logicContainer.GetOffsetToSize(architecture), SeekOrigin.Current);
			AlignStreamLength(streamLogicContainer);
			// The padded image is kept here for GetLogicContainerData.
			_logicContainerData = streamLogicContainer.ToArray();
			// The CRC covers the padded container image and is seeded with the initial value from
			// the user interface facade.
			CalculatePrHandlerCrc(streamLogicContainer.ToArray(), _userInterfaceFacade.GetCrcInitialiValue());
			streamLogicContainer.WriteTo(stream);
			return address;
		}

		protected override IVariableAddressPacker CreateVariableDescriptorPacker()
		{
			return new VariableAddressPackerVer2();
		}

		public override IEnumerable<ProgramCode> GetPrograms()
		{
			return _generatorLogic.GetPrograms();
		}

		protected internal override IEnumerable<BaseVariable> CreateVariablesByInputDescriptions()
		{
			// Device-extension inputs come after the generator's own; Boolean ones are made
			// temporal lazily, when the result is enumerated.
			return MoveBooleanVariablesToTemporalStorage(_generatorLogic.CreateVariablesByInputDescriptions()
				.Concat(_generatorLogic._ioVariables.CreateDeviceExtensionInputVariables(_moduleDescriptions)));
		}

		protected internal override IEnumerable<BaseVariable> CreateVariablesByOutputDescriptions()
		{
			return MoveBooleanVariablesToTemporalStorage(_generatorLogic.CreateVariablesByOutputDescriptions()
				.Concat(_generatorLogic._ioVariables.CreateDeviceExtensionOutputVariables(_moduleDescriptions)));
		}

		/// <summary>
		/// Changes each Boolean item's template in place while yielding, so nothing changes until a
		/// caller enumerates, and a second enumeration repeats the same assignment.
		/// </summary>
		private static IEnumerable<BaseVariable> MoveBooleanVariablesToTemporalStorage(IEnumerable<BaseVariable> collection)
		{
			foreach (var item in collection)
			{
				if (item.Template.ValueType == VariableType.Boolean)
				{
					item.Template.StorageType = StorageType.Temporal;
				}
				yield return item;
			}
		}

		#endregion
	}
}
