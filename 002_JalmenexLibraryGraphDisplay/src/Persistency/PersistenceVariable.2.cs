/*
 * Serializable reference to a variable by its Guid, with its name, value type and variable type as
 * strings. The constructor requires all four values, and each one stays settable afterwards.
 */
using System;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    [Serializable]
    public class PersistenceVariable
    {
        public PersistenceVariable(Guid uniqueId, string nameVariable, string variableValueType, string variableType)
        {
            Id = uniqueId;
            NameVariable = nameVariable;
            VariableValueType = variableValueType;
            VariableType = variableType;
        }

        public Guid Id { get; set; }
        public string NameVariable { get; set; }
        public string VariableValueType { get; set; }
        public string VariableType { get; set; }
    }

}
