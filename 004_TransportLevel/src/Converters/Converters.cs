using System;
using TransportLevel.Interfaces;

namespace TransportLevel.Converters
{
    /// <summary>
    /// The converter of a parameter type, named as the type's name (Type.Name).
    /// </summary>
    public static class Converters
    {
        /// <summary>
        /// The match is on the exact, case-sensitive Type.Name: "Int32" works, while "int" or
        /// "Int64" throw. A null name also falls to default.
        /// </summary>
        public static ITypeValueConverter GetValueConverterByType(string typeParameter)
        {
            switch (typeParameter)
            {
                case "Byte":
                    return ByteValueConverter.Instance;
                case "SByte":
                    return SByteValueConverter.Instance;
                case "Int16":
                    return Int16ValueConverter.Instance;
                case "UInt16":
                    return Uint16ValueConverter.Instance;
                case "Int32":
                    return Int32ValueConverter.Instance;
                case "UInt32":
                    return UInt32ValueConverter.Instance;
                case "Single":
                    return SingleValueConverter.Instance;
                case "String":
                    return StringValueConverter.Instance;
                case "DateTime":
                    // "DateTime" is served by RealTimeValueConverter.
                    return RealTimeValueConverter.Instance;
                case "Void":
                    return VoidValueConverter.Instance;
                default:
                    // The unknown name becomes the exception message.
                    throw new NotSupportedException(typeParameter);
            }
        }
    }
}
