using System;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelay.ContainersVer2;
using Jalmenex.ProgrammableRelay.Interfaces;

namespace Jalmenex.ProgrammableRelay.Helper
{
    /// <summary>
    /// The ContainersVer2 counterpart of BuilderFacade, handed to a graphic display's build (016): its memory goes to the
    /// generator's pools, and each variable that the display links to a node of a container is placed in the program.
    /// </summary>
    public sealed class ContainersVer2BuilderFacade : IBuilderFacade, IVisualizationBuilderFacade, IVisualBuilderFacade
    {
        private readonly ProgramCode _program;
        private readonly ContainersGeneratorVer2 _generator;

        public ContainersVer2BuilderFacade(ProgramCode program, ContainersGeneratorVer2 generator)
        {
            _program = program ?? throw new ArgumentNullException(nameof(program));
            _generator = generator ?? throw new ArgumentNullException(nameof(generator));
        }

        public void SetVisualRoot(IVisualObject visualObject)
        {
            _generator.SetVisualRoot(visualObject);
        }

        public void ReserveRamMemoryBlock(int size)
        {
            _generator.ReserveMemoryBlock(StorageType.Temporal, size);
        }

        public void ReserveSystemRamMemoryBlock(int size)
        {
            _generator.ReserveMemoryBlock(StorageType.SystemRam, size);
        }

        public void ReserveVisualizationRamMemoryBlock(int size)
        {
            _generator.ReserveMemoryBlock(StorageType.VisualizationRam, size);
        }

        public void ReserveRomMemoryBlock(int size)
        {
            _generator.ReserveMemoryBlock(StorageType.VisualizationRom, size);
        }

        public void ReserveVisualizationResourcesRomMemoryBlock(int size)
        {
            _generator.ReserveMemoryBlock(StorageType.VisualizationResourcesRom, size);
        }

        /// <summary>
        /// The container's node reads the variable, so the variable must live in the program's memory.
        /// </summary>
        public void BuildLinkFromVariable(IVariableDescriptor variableDescriptor, string containerName, int nodeIndex)
        {
            variableDescriptor.GetVariable(_program);
        }
    }
}
