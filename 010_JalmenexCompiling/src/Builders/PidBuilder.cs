/*
 * Builds a PID functional block into a program. Build requires the root generator to be a
 * composite one, gets the block instance through CreateAlternateBlock, copies seven settings from
 * the builder contract into it, and registers a RAM allocation callback before appending the block
 * to the program code. CreateAlternateBlock caches instances in program.ListBlockInstance keyed by
 * the contract, so each contract maps to one instance however many times it is requested.
 */
namespace Jalmenex.Compiling.Builders
{
    using Jalmenex.Compiling.Properties;
    using Jalmenex.General;
    using Jalmenex.ProgrammableRelay;
    using System.Collections.Generic;

    public static class PidBuilder
    {
        internal static object Build(ProgramCode program, IBuilderContract ibc)
        {
            CompositeGenerator rootGenerator = program.Generator.GetRootGenerator() as CompositeGenerator;
            if (rootGenerator == null)
            {
                throw new GeneratorException(Resources.PidCanNotUseString);
            }
            BaseMemoryManager managerRam = rootGenerator.GetManagerRam();
            FunctionalBlockInstance block = CreateAlternateBlock(program, false, ibc);
            block.SetValue("mode", ibc.GetValueToBuilder("mode", program));
            block.SetValue("XP", ibc.GetValueToBuilder("XP", program));
            block.SetValue("Ti", ibc.GetValueToBuilder("Ti", program));
            block.SetValue("Td", ibc.GetValueToBuilder("Td", program));
            block.SetValue("power_def", ibc.GetValueToBuilder("power_def", program));
            block.SetValue("Pmax", ibc.GetValueToBuilder("Pmax", program));
            block.SetValue("Pmin", ibc.GetValueToBuilder("Pmin", program));
            // The callback runs when the RAM manager assigns addresses. It stores the packed
            // address as the block's instance pointer and returns the next aligned address after
            // one PID instance, so the following allocation starts past this one.
            managerRam.AddFuncAllocateRam(delegate (int address) {
                block.SetValue("instance", managerRam.PackVariableAddress(address));
                return managerRam.GetNextAlignedAddress(address, Native.GetPidInstanceSize());
            });
            program.AddFunctionalBlockToCode(block);
            return block;
        }

        public static FunctionalBlockInstance CreateAlternateBlock(ProgramCode program, bool isShareData, IBuilderContract ibc)
        {
            FunctionalBlockInstance instance;
            if (!program.ListBlockInstance.TryGetValue(ibc, out instance))
            {
                IList<StorageType> list = (IList<StorageType>) ibc.GetValueToBuilder("Storages", program);
                FunctionalBlockTemplate template = (FunctionalBlockTemplate) FunctionalBlocks.GetBlock(FB.PID).Clone();
                // Exactly 14 variables get storage types, so the Storages list must hold at least
                // 14 entries or the indexing throws.
                for (int i = 0; i < 14; i++)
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
