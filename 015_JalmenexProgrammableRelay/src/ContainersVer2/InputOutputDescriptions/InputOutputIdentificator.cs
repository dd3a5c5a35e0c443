/*
 * Value object naming an input or output by parameter id and variable index. Two instances are
 * equal when both values match.
 */
using System;
using System.Collections.Generic;
using Jalmenex.General;

namespace Jalmenex.ProgrammableRelay.ContainersVer2.InputOutputDescriptions;

[Serializable]
public sealed class InputOutputIdentificator : ValueObject<InputOutputIdentificator>
{
    /// <summary>
    /// Empty has parameter id -1 and index 0. Each access builds a new instance, equal by value to
    /// every other Empty.
    /// </summary>
    public static InputOutputIdentificator Empty => new InputOutputIdentificator(-1, 0);
    
    public InputOutputIdentificator(int parameterId, int variableIndex)
    {
        ParameterId = parameterId;
        VariableIndex = variableIndex;
    }
    
    public int ParameterId { get; }
    
    public int VariableIndex { get; }

    protected override IEnumerable<object> GetEqualityAttributes()
    {
        yield return ParameterId;
        yield return VariableIndex;
    }
}
