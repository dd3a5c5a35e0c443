/*
 * Describes a Ver2 device family as XML-serialized settings: addresses, file names, parameter ids,
 * register ranges, compatible module classes and interfaces. Setting FbNumbers also rebuilds a
 * lookup from each functional block to its number, which GetNumber reads. Containers can be found
 * by case-insensitive name, and Validate rejects a container whose Id is negative.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using Jalmenex.General;

using Jalmenex.ProgrammableRelay.Containers;
using Jalmenex.ProgrammableRelay.Generators;
using Jalmenex.ProgrammableRelay.Helper;
using Jalmenex.ProgrammableRelay.Properties;

namespace Jalmenex.ProgrammableRelay.ContainersVer2
{
	/// <summary>
	/// XmlInclude lets XmlSerializer handle these types when it meets them through this class.
	/// </summary>
	[XmlInclude(typeof(FunctionalBlockDescriptor))]
	[XmlInclude(typeof(RamCalculatingInfo))]
	public sealed class ContainersVer2System : DeviceFamily
	{
		public string FirmwareAddress { get; set; }

		public RamCalculatingInfo Ram { get; set; }

		public string BaseDirectory { get; set; }

		public string LinkFileName { get; set; }

		public string LogicFileName { get; set; }

		public string AlgorithmNameParameterId { get; set; }

		public string AlgorithmGroupParameterId { get; set; }

		public string AlgorithmNumberParameterId { get; set; }

		public string AlgorithmVersionParameterId { get; set; }

		public string AlgorithmKeyAddress { get; set; }

		public string ProgramCrcParameterId { get; set; }

		public string ProgramCryptKeyParameterId { get; set; }

		public int DeviceAddressStartRegister { get; set; }

		public int DeviceAddressEndRegister { get; set; }

		public int DeviceIpAddressStartRegister { get; set; }

		public int DeviceIpAddressEndRegister { get; set; }

		public string VisualizationContainerName { get; set; }

		public string ProgramBuilderFileName { get; set; }

		public string UtilsPacketVersion { get; set; }

		public string ContainerParametersModuleName { get; set; }

		public int UserProgramMaxSize { get; set; }

		public string VisuConfigAddress { get; set; }

		public string VisuResourcesAddress { get; set; }

		/// <summary>
		/// Serialized as a DeviceModules element that holds CompatibleClass items.
		/// </summary>
		[XmlArray("DeviceModules")]
		[XmlArrayItem("CompatibleClass")]
		public List<string> CompatibleModuleClasses
		{
			// Created on first read, so the getter never returns null, even after null was
			// assigned.
			get { return _compatibleModuleClasses ?? (_compatibleModuleClasses = new List<string>()); }
			set { _compatibleModuleClasses = value; }
		}

		public string SlotParameterId { get; set; }

		public List<InterfaceDescription> DeviceInterfaces { get; set; }

		private FunctionalBlockDescriptor[] fbNumbers;
		/// <summary>
		/// Rebuilt from fbNumbers in the FbNumbers setter; it is private, so XmlSerializer does not
		/// write it.
		/// </summary>
		private readonly Dictionary<FB, Int32> collectionNumbers;
		private List<string> _compatibleModuleClasses;

		public FunctionalBlockDescriptor[] FbNumbers
		{
			get { return this.fbNumbers; }
			set
			{
				this.fbNumbers = value;
				this.collectionNumbers.Clear();
				// A null value throws here after the array was stored and the map cleared; for
				// duplicate FB entries, the last Number wins.
				foreach (var item in value)
				{
					this.collectionNumbers[item.FB] = item.Number;
				}
			}
		}

		public string InputOutputDescriptionFileName { get; set; }

        public DeviceInformationOptionalParameters DeviceInformationOptionalParameters { get; set; }

        public ContainersVer2System()
		{
			this.collectionNumbers = new Dictionary<FB, Int32>();
		}

		public override Boolean IsSupportedModules
		{
			get { return true; }
		}

		public override Boolean CanAccessToVariable
		{
			get { return true; }
		}

		internal override Int32 GetNumber(FB fb)
		{
			var number = 0;
			// An unknown block throws ProgrammableRelayException rather than returning 0.
			if (this.collectionNumbers.TryGetValue(fb, out number))
			{
				return number;
			}
			throw new ProgrammableRelayException(String.Format(Resources.String20, fb));
		}

		public ContainerDescription GetContainerDescriptionByName(String containerName)
		{
			if (containerName == null)
			{
				throw new ArgumentNullException("containerName");
			}
			// Returns null when no name matches, and throws when more than one container matches
			// ignoring case.
			return ContainerDescriptions.SingleOrDefault(item => String.Equals(item.Name, containerName, StringComparison.InvariantCultureIgnoreCase));
		}

		public override Boolean HasVisualizationModule()
		{
			// True when any container Id falls in the inclusive range 5100 to 335871.
			return ContainerDescriptions.Any(item => item.Id >= 5100 && item.Id <= 335871);
		}

		public override void Validate()
		{
			// Only the first container with a negative Id is reported.
			var container = ContainerDescriptions.FirstOrDefault(item => item.Id < 0);
			if (container != null)
			{
				throw new InvalidOperationException(string.Format(Resources.UniqueIdContainerNotDefined, container.Name));
			}
		}
	}
}
