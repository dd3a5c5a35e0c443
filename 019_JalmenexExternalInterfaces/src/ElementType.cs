using System;

namespace Jalmenex.ExternalInterfaces
{
    /// <summary>
    /// Element type of a variable array; each member names the value type of the array.
    /// </summary>
    public enum ElementType
    {
        /// <summary>
        /// Массив переменных с типом Boolean
        /// </summary>
        ArrayVariableInBoolean,

        /// <summary>
        /// Массив переменных с типом UInt16
        /// </summary>
        ArrayVariableInInteger,

        /// <summary>
        /// Массив переменных с типом Single
        /// </summary>
        ArrayVariableInFloat

    }
}
