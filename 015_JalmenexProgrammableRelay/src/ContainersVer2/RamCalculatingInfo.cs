/*
 * Integer sizes and a dynamic allocation alignment, held in ContainersVer2System.Ram.
 */
namespace Jalmenex.ProgrammableRelay.ContainersVer2
{
	public sealed class RamCalculatingInfo
	{
		public int InputSize { get; set; }

		public int OutputSize { get; set; }

		public int CacheDescriptorSize { get; set; }

		public int ModbusRegisterSize { get; set; }

		public int ArchiveRecordSize { get; set; }

		public int AllocateDynamicMemoryAlignment { get; set; }
	}
}
