/*
 * Decides whether a value of one variable type may be used where another is expected. The integer
 * types widen from Byte to UInt to Long, and every other type accepts only itself.
 */
using System;
using Jalmenex.ProgrammableRelay.Properties;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Исчерпательность - все преобразования, выполняемые в таблице явного приведения, явно прописаны в switch.
    /// </summary>
    public static class VariableTypeCast
    {
        public static bool Check(VariableType typeFrom, VariableType typeTo)
        {
            // Dispatch is on the target type, and a source type not listed for it gives false. For
            // example, Check(Byte, Long) is true while Check(Long, UInt) and Check(Byte, Float)
            // are false.
            switch (typeTo)
            {
                case VariableType.Byte:
                    return typeFrom == VariableType.Byte;
                case VariableType.UInt:
                    return typeFrom == VariableType.Byte || typeFrom == VariableType.UInt;
                case VariableType.Long:
                    return typeFrom == VariableType.Byte || typeFrom == VariableType.UInt || typeFrom == VariableType.Long;
                case VariableType.Float:
                    return typeFrom == VariableType.Float;
                case VariableType.Boolean:
                    return typeFrom == VariableType.Boolean;
                case VariableType.None:
                    return typeFrom == VariableType.None;
                case VariableType.Array:
                    return typeFrom == VariableType.Array;
                case VariableType.Boolean32:
                    return typeFrom == VariableType.Boolean32;
                case VariableType.PointToObject:
                    return typeFrom == VariableType.PointToObject;
                default:
                    // Any target type outside the listed cases throws NotSupportedException, so a
                    // new VariableType value fails here until it gets a case.
                    throw new NotSupportedException(string.Format(Resources.TypeNotDefined, typeTo));
            }
        }
    }
}
