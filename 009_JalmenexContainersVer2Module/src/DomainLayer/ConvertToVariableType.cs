/*
 * Maps a container parameter's display data type to a programmable relay variable type, with
 * separate rules for output and input use. The shared instance holds no state, and any type that
 * matches no rule throws NotSupportedException.
 */
using Jalmenex.DeviceContainersVer2.ValueObjects;
using Jalmenex.ProgrammableRelay;
using System;

namespace Jalmenex.ContainersVer2Module.DomainLayer
{
    //Singletone
    internal sealed class ConvertToVariableType
    {
        static public ConvertToVariableType Instance { get; } = new ConvertToVariableType();
        private ConvertToVariableType() { }

        /// <summary>
        /// Output parameters take any listed integer width, signed or unsigned, plus DateTime and
        /// enum pointers of any size, all as UInt32. For example, a ushort or a 2-byte enum pointer
        /// gives UInt32 here.
        /// </summary>
        public VariableType FromOutputParameter(DeviceContainersVer2.Entities.Parameter parameter)
        {
            var dataType = parameter.DisplayType as DataType;

            if (dataType == null) throw new NotSupportedException();

            if (dataType.Type == typeof(float))
                return VariableType.Float;

            // This check must come before the UInt32 check, which also lists EnumValuePointer and
            // would otherwise claim one-byte enums.
            if (dataType.Type == typeof(EnumValuePointer) && parameter.GetTypeSize() == 1)
                return VariableType.BitMap;

            if (dataType.Type == typeof(uint)
                || dataType.Type == typeof(ushort)
                || dataType.Type == typeof(byte)
                || dataType.Type == typeof(int)
                || dataType.Type == typeof(short)
                || dataType.Type == typeof(sbyte)
                || dataType.Type == typeof(EnumValuePointer)
                || dataType.Type == typeof(DateTime))
                    return VariableType.UInt32;

            throw new NotSupportedException();
        }

        /// <summary>
        /// The input rules are narrower: a ushort or a 2-byte enum pointer throws here, though the
        /// output rules accept it.
        /// </summary>
        public VariableType FromInputParameter(DeviceContainersVer2.Entities.Parameter parameter)
        {
            var dataType = parameter.DisplayType as DataType;

            if (dataType == null) throw new NotSupportedException();

            if (dataType.Type == typeof(float))
                return VariableType.Float;

            if (dataType.Type == typeof(EnumValuePointer) && parameter.GetTypeSize() == 1)
                return VariableType.BitMap;

            if (   dataType.Type == typeof(uint) 
                || dataType.Type == typeof(int) 
                || dataType.Type == typeof(DateTime)
                || dataType.Type == typeof(EnumValuePointer) && parameter.GetTypeSize() == 4)
                    return VariableType.UInt32;
            
            throw new NotSupportedException();
        }
    }
}
