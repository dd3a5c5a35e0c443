/*
 * Init-only storage form of InputOutputIdentificator. From copies its parameter id and variable
 * index into a new instance.
 */
namespace Jalmenex.ProgrammableRelay.ContainersVer2.InputOutputDescriptions;

public sealed class InputOutputIdentificatorStoreModel
{
    public int ParameterId { get; init; }

    public int VariableIndex { get; init; }
    
    public static InputOutputIdentificatorStoreModel From(InputOutputIdentificator identificator) => 
        new InputOutputIdentificatorStoreModel
        {
            ParameterId = identificator.ParameterId,
            VariableIndex = identificator.VariableIndex
        };
}
