/*
 * Contract mapping a variable's Guid to an int uid.
 */
using System;

namespace Jalmenex.BinaryVisualizationFormat.Domain
{
    public interface IVariablesUidRepository
    {
        int GetUidForVariable(Guid variableId);
    }
}
