/*
 * Adapter that exposes one GeneratorSeries200 through several builder interfaces. Memory block
 * reservations go to the generator by storage type, and constant data and the last id go through
 * its constant memory manager. Device modules, the visual root and Modbus masters also come from
 * the generator. Variable lookups go to the variable source together with the stored program.
 */
using Jalmenex.ProgrammableRelay.Interfaces;
using System;
using System.Collections.Generic;
using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelay.LowLevelStructures.MasterModbusStructures;

namespace Jalmenex.ProgrammableRelay.Helper
{
    public sealed class BuilderFacade : ISeries200BuilderFacade, IBuilderFacade, IMasterModbusCollection, IConstantManager, IDeviceModuleCollection, IVisualBuilderFacade
    {
        private readonly ProgramCode _program;
        private readonly GeneratorSeries200 _generatorSeries200;
        private readonly IVariableSource _managerVariables;

        /// <summary>
        /// All fields stay null here, so GetMasterModbusCollection yields nothing and members that
        /// use the generator or variable source throw NullReferenceException.
        /// </summary>
        internal BuilderFacade()
        {
        }

        public BuilderFacade(ProgramCode program, GeneratorSeries200 compositeGenerator, IVariableSource managerVariables)
        {
            _program = program;
            // Only the generator is required; program and variable source may be null.
            _generatorSeries200 = compositeGenerator ?? throw new ArgumentNullException(nameof(compositeGenerator));
            _managerVariables = managerVariables;
        }

        public int GetGlobalVariableOffset(IRealVariable variable)
        {
            return _generatorSeries200.GlobalVariableDictionary.GetOffset(variable);
        }

        public IEnumerable<MasterModbusInfo> GetMasterModbusCollection()
        {
            IMasterModbusCollection collection = _generatorSeries200;
            // The collection is null only when the parameterless constructor was used.
            if (collection == null)
                yield break;

            // Analyze runs for each master only as the caller enumerates, so stopping early leaves
            // later masters unanalysed.
            foreach (MasterModbusInfo master in collection.GetMasterModbusCollection())
            {
                // Each master is analysed against this facade before it is yielded.
                master.Analyze(this);
                yield return master;
            }
        }

        public void ReserveRamMemoryBlock(int size)
        {
            // Ordinary RAM blocks are reserved in the Temporal pool.
            _generatorSeries200.ReserveMemoryBlock(StorageType.Temporal, size);
        }

        public void ReserveSystemRamMemoryBlock(int size)
        {
            _generatorSeries200.ReserveMemoryBlock(StorageType.SystemRam, size);
        }

        public void ReserveVisualizationRamMemoryBlock(int size)
        {
            _generatorSeries200.ReserveMemoryBlock(StorageType.VisualizationRam, size);
        }

        /// <summary>
        /// Plain ROM reservations land in the VisualizationRom pool.
        /// </summary>
        public void ReserveRomMemoryBlock(int size)
        {
            _generatorSeries200.ReserveMemoryBlock(StorageType.VisualizationRom, size);
        }

        public void ReserveVisualizationResourcesRomMemoryBlock(int size)
        {
            _generatorSeries200.ReserveMemoryBlock(StorageType.VisualizationResourcesRom, size);
        }

        public void Write(IList<byte> data)
        {
            _generatorSeries200.ManagerConstantMemory.Write(data);
        }

        public uint GetLastId()
        {
            return _generatorSeries200.ManagerConstantMemory.GetLastId();
        }

        public IEnumerable<ExtensionModuleInfo> GetDeviceModules()
        {
            return _generatorSeries200.GetDeviceModules();
        }

        public void SetVisualRoot(IVisualObject visualObject)
        {
            _generatorSeries200.SetVisualRoot(visualObject);
        }

        public IRealVariable GetVariable(Guid idVariable)
        {
            // The lookup is scoped to the program given at construction.
            return _managerVariables.GetVariable(idVariable, _program);
        }
    }
}
