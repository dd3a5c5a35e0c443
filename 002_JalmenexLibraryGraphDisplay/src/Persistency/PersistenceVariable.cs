/*
 * Stored reference to a variable: its id, name, value type and variable type. The constructor
 * needs all four, and each can be changed later through its public setter.
 */
using System;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    [Serializable]
    public class PersistenceVariable
    {
        public PersistenceVariable(
            Guid uniqueId,
            string nameVariable,
            string variableValueType,
            string variableType)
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
