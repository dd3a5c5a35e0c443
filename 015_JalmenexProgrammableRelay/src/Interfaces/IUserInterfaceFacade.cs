/*
 * Device-specific services: a generator facade, Modbus master infos and extension module infos
 * built from a CompositeGenerator and device descriptions, an initial CRC value, and the
 * visualization allocated size computed from the visualization and constant bytes.
 */
using System.Collections.Generic;
using Jalmenex.ProgrammableRelay.Helper;
using Jalmenex.ProgrammableRelay.LowLevelStructures.MasterModbusStructures;

namespace Jalmenex.ProgrammableRelay.Interfaces
{
    public interface IUserInterfaceFacade
    {
        IGeneratorFacade GeneratorFacade { get; }

        IEnumerable<MasterModbusInfo> GetMasterModbusInfos(CompositeGenerator generator);

        IEnumerable<ExtensionModuleInfo> GetDeviceModuleInfos(DeviceDescription deviceDescription,
            IEnumerable<DeviceDescription> moduleDescriptions, CompositeGenerator compositeGenerator);

        uint GetCrcInitialiValue();

        int GetVisualizationAllocatedSize
        (
            ICollection<byte> visualizationData,
            ICollection<byte> constantData
        );
    }
}
