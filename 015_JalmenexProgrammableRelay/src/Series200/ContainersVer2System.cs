/*
 * Describes a device family whose settings and file names are set through properties, and maps
 * functional blocks to numbers. Assigning FbNumbers rebuilds the lookup that GetNumber reads, so
 * the array must be assigned before any lookup. Inherited container descriptions are searched by
 * name or id, checked for negative ids, and turned into template file paths.
 */
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;
using Jalmenex.ProgrammableRelay.Containers;
using Jalmenex.ProgrammableRelay.Properties;

namespace Jalmenex.ProgrammableRelay.Series200
{
	[XmlInclude(typeof(FunctionalBlockDescriptor))]
	public sealed class ContainersVer2System : DeviceFamily
	{
		private FunctionalBlockDescriptor[] fbNumbers;
		private readonly Dictionary<FB, int> collectionNumbers;
		private List<string> _compatibleModuleClasses;

		public string BaseDirectory { get; set; }

		public string LinkFileName { get; set; }

		public string LogicFileName { get; set; }

		public string VisualizationContainerName { get; set; }

		public string ProgramBuilderFileName { get; set; }

		public string UtilsPacketVersion { get; set; }

		public string ContainerParametersModuleName { get; set; }

		public int UserProgramMaxSize { get; set; }

		[XmlArray("DeviceModules")]
		[XmlArrayItem("CompatibleClass")]
		public List<string> CompatibleModuleClasses
		{
			// Creates an empty list on first read, so callers never see null; assigning null
			// resets it to that state.
			get => _compatibleModuleClasses ?? (_compatibleModuleClasses = new List<string>());
			set => _compatibleModuleClasses = value;
		}

        public override bool IsSupportedModules => true;

		public string SlotParameterId { get; set; }
		
		public override bool CanAccessToVariable => true;

		public FunctionalBlockDescriptor[] FbNumbers
		{
			get => fbNumbers;
			set
			{
				fbNumbers = value;
				// Clearing first drops mappings left from any earlier array.
				collectionNumbers.Clear();
				foreach (var item in value)
				{
					// If an FB appears twice, the number from its later entry wins.
					collectionNumbers[item.FB] = item.Number;
				}
			}
		}

		public ContainersVer2System()
		{
			collectionNumbers = new Dictionary<FB, int>();
		}

		internal override int GetNumber(FB fb)
		{
			int id;
			// An FB missing from the last assigned FbNumbers throws rather than returning a
			// default.
			if (!collectionNumbers.TryGetValue(fb, out id))
			{
				throw new ProgrammableRelayException(string.Format(Resources.String20, fb));
			}
			return id;
		}

		public ContainerDescription GetContainerDescriptionByName(string containerName)
		{
			if (containerName == null)
			{
				throw new System.ArgumentNullException("containerName");
			}

			// Matching ignores case; no match gives null, and several matches make SingleOrDefault
			// throw.
			return ContainerDescriptions.SingleOrDefault(item => string.Equals(item.Name, containerName, System.StringComparison.InvariantCultureIgnoreCase));
		}

		public ContainerDescription GetContainerDescriptionById(int containerId)
		{
			// Unlike the lookup by name, a missing id throws instead of returning null.
			return ContainerDescriptions.SingleOrDefault(item => item.Id == containerId) ??
				throw new System.InvalidOperationException(string.Format(Resources.ContainerByIdNotFound, containerId));
		}

		/// <summary>
		/// Both bounds of the id range are inclusive.
		/// </summary>
		public override bool HasVisualizationModule() => ContainerDescriptions.Any(item => item.Id >= 5100 && item.Id <= 335871);

		public override void Validate()
		{
			// Only the first container with a negative id is named in the error.
			var first = ContainerDescriptions.FirstOrDefault(item => item.Id < 0);
			if (first != null)
			{
				throw new System.InvalidOperationException(string.Format(Resources.UniqueIdContainerNotDefined, first.Name));
			}
		}

		public IEnumerable<string> GetSupportedContainerTemplateFileNames(string binDirectory)
		{
			// Each path is binDirectory, then BaseDirectory, then the descriptor file name;
			// evaluation is deferred until enumeration.
			var baseDir = Path.Combine(binDirectory, BaseDirectory);
			foreach (var item in ContainerDescriptions.Where(item => !string.IsNullOrEmpty(item.DetailDescriptorFileName)))
			{
				yield return Path.Combine(baseDir, item.DetailDescriptorFileName);
			}
		}
	}
}
