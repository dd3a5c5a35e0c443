/*
 * Builds a Tp functional block: converts the contract's Time into the block's PT setting, appends
 * the block, and returns its instance id. Instances are cached per contract in ListBlockInstance,
 * so a second build for the same contract reuses the first instance.
 */
namespace Jalmenex.Compiling
{
    using Jalmenex.General;
    using Jalmenex.ProgrammableRelay;
    using System;

    public static class TpBuilder
    {
        internal static object Build(ProgramCode program, IBuilderContract ibc)
        {
            FunctionalBlockInstance block = CreateAlternateBlock(program, false, ibc);
            // Time is read as a float, scaled by 1000 and rounded half up. For example, 1.5
            // becomes 1500, and 0.0014 becomes floor(1.9) = 1.
            block.SetValue("PT", (uint) Math.Floor((Convert.ToSingle(ibc.GetValueToBuilder("Time", program)) * 1000f) + 0.5));
            program.AddFunctionalBlockToCode(block);
            return block.InstanceId;
        }

        public static FunctionalBlockInstance CreateAlternateBlock(ProgramCode program, bool isShareData, IBuilderContract ibc)
        {
            FunctionalBlockInstance instance;
            if (!program.ListBlockInstance.TryGetValue(ibc, out instance))
            {
                FunctionalBlockTemplate template = (FunctionalBlockTemplate) FunctionalBlocks.GetBlock(FB.Tp).Clone();
                // Build passes false, so the first variable goes to program memory; shared data
                // would put it in user-program RAM instead.
                template.Variables[0].StorageType = isShareData ? StorageType.RamUserProgram : StorageType.RamProgramMemory;
                instance = program.Generator.CreateInstance(template);
                program.ListBlockInstance[ibc] = instance;
            }
            return instance;
        }
    }
}
