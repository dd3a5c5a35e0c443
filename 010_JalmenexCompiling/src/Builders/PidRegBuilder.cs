/*
 * Builds a PID regulator functional block into a program, in the same shape as the PID builder but
 * with fourteen settings and a separately allocated memory block. Build requires a composite root
 * generator, takes the cached or new instance from CreateAlternateBlock, copies the settings from
 * the builder contract, reserves memory, and registers a RAM callback before appending the block.
 */
namespace Jalmenex.Compiling.Builders
{
    using Jalmenex.Compiling.Properties;
    using Jalmenex.General;
    using Jalmenex.ProgrammableRelay;
    using System.Collections.Generic;

    public static class PidRegBuilder
    {
        internal static object Build(ProgramCode program, IBuilderContract ibc)
        {
            Generator rootGenerator = program.Generator.GetRootGenerator();
            CompositeGenerator generator = rootGenerator as CompositeGenerator;
            if (generator == null)
            {
                throw new GeneratorException(Resources.PidCanNotUseString);
            }
            BaseMemoryManager managerRam = generator.GetManagerRam();
            FunctionalBlockInstance block = CreateAlternateBlock(program, false, ibc);
            block.SetValue("mode", ibc.GetValueToBuilder("mode", program));
            block.SetValue("KP", ibc.GetValueToBuilder("KP", program));
            block.SetValue("Ti", ibc.GetValueToBuilder("Ti", program));
            block.SetValue("Td", ibc.GetValueToBuilder("Td", program));
            block.SetValue("PorogSP", ibc.GetValueToBuilder("PorogSP", program));
            block.SetValue("OEtype", ibc.GetValueToBuilder("OEtype", program));
            block.SetValue("power_def", ibc.GetValueToBuilder("power_def", program));
            block.SetValue("Pmax", ibc.GetValueToBuilder("Pmax", program));
            block.SetValue("Pmin", ibc.GetValueToBuilder("Pmin", program));
            block.SetValue("Tsm", ibc.GetValueToBuilder("Tsm", program));
            block.SetValue("Timp", ibc.GetValueToBuilder("Timp", program));
            block.SetValue("Yluft", ibc.GetValueToBuilder("Yluft", program));
            block.SetValue("Pv0", ibc.GetValueToBuilder("Pv0", program));
            block.SetValue("Xn", ibc.GetValueToBuilder("Xn", program));
            int pidRegInstanceSize = Native.GetPidRegInstanceSize();
            // Space of the instance size is reserved in user-program RAM now, ahead of the actual
            // allocation made inside the callback below.
            generator.ReserveMemoryBlockWithAlignment(StorageType.RamUserProgram, pidRegInstanceSize);
            // Unlike the PID builder, the packed instance address comes from a freshly allocated
            // memory block, not from the callback's address argument. The argument is only
            // advanced by that block's size to the next aligned address.
            managerRam.AddFuncAllocateRam(delegate (int address) {
                MemoryBlock memoryBlock = generator.AllocateMemoryBlock(pidRegInstanceSize, StorageType.RamUserProgram);
                block.SetValue("instance", managerRam.PackVariableAddress(memoryBlock.Address));
                return managerRam.GetNextAlignedAddress(address, memoryBlock.Size);
            });
            program.AddFunctionalBlockToCode(block);
            return block;
        }

        public static FunctionalBlockInstance CreateAlternateBlock(ProgramCode program, bool isShareData, IBuilderContract ibc)
        {
            FunctionalBlockInstance instance;
            // Instances are cached per contract in ListBlockInstance, so a repeated build for the
            // same contract reuses the existing instance and skips the storage setup.
            if (!program.ListBlockInstance.TryGetValue(ibc, out instance))
            {
                IList<StorageType> list = (IList<StorageType>) ibc.GetValueToBuilder("Storages", program);
                FunctionalBlockTemplate template = (FunctionalBlockTemplate) FunctionalBlocks.GetBlock(FB.PIDREG).Clone();
                // Every template variable takes its storage type by position, so the Storages list
                // needs at least as many entries as the template has variables.
                for (int i = 0; i < template.Variables.Length; i++)
                {
                    template.Variables[i].StorageType = list[i];
                }
                instance = program.Generator.CreateInstance(template);
                program.ListBlockInstance[ibc] = instance;
            }
            return instance;
        }
    }
}
