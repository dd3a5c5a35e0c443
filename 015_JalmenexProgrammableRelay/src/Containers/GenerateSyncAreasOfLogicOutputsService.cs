/*
 * Builds sync table areas for the generator's output variables. One method takes boolean outputs
 * and the other takes all non-boolean outputs. Both pass their filtered variables to
 * CreateSyncAreas, which lays each DeviceVariable out consecutively from startOffset and hands the
 * sequence to Optimize.
 */
using System.Collections.Generic;
using System.Linq;
using Jalmenex.ProgrammableRelay.Series200;

namespace Jalmenex.ProgrammableRelay.Containers;

internal sealed class GenerateSyncAreasOfLogicOutputsService
{
    internal IEnumerable<SyncTableArea> GenerateForDiscreteOutputs(CompositeGenerator generator, int startOffset)
    {
        var variables = generator.GetVariables()
            .Where(item => item.Template.StorageType == StorageType.Output
                           && item.Template.ValueType == VariableType.Boolean);

        return CreateSyncAreas(variables, generator, startOffset);
    }

    internal IEnumerable<SyncTableArea> GenerateForAnalogOutputs(CompositeGenerator generator, int startOffset)
    {
        var variables = generator.GetVariables()
            .Where(item => item.Template.StorageType == StorageType.Output
                           && item.Template.ValueType != VariableType.Boolean);

        return CreateSyncAreas(variables, generator, startOffset);
    }

    private static IEnumerable<SyncTableArea> CreateSyncAreas(IEnumerable<BaseVariable> variables,
        CompositeGenerator generator, int startOffset)
    {
        var pool = generator.GetMemoryPool(StorageType.Public);

        // First throws if the generator has no ContainerFieldLogic, and every area uses the first
        // one's Number.
        var logicContainer = generator
            .GetContainers()
            .OfType<ContainerFieldLogic>()
            .First();

        var syncAreas = variables
            .OfType<DeviceVariable>()
            .Select(item =>
            {
                var size = Architecture.SizeOf(item.Template.ValueType);
                
                var area = new SyncTableArea(
                    logicContainer.Number, 
                    item.Address - pool.StartingAddress,
                    startOffset, 
                    size);

                // startOffset is a captured local advanced by each size. With start 10 and sizes 1
                // then 4, the areas start at 10 and 11, and the next starts at 15.
                startOffset += size;

                return area;
            });

        return syncAreas.Optimize();
    }
}
