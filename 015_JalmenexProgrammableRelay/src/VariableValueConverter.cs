/*
 * Converts variable values between .NET objects and the byte layouts made by BitConverter. There
 * is one shared instance, reached through Instance. ConvertFrom packs a value into bytes in two
 * steps. First, a narrowing function is picked from _converters by the value's runtime type and
 * fits the value to the target VariableType. Then the result is turned into 1, 2 or 4 bytes.
 * ConvertTo unpacks a byte[] by type. For any other object it only applies the same narrowing
 * function.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.ProgrammableRelay.Properties;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Represent converter of variable values object &lt;-&gt; binary data buffer.
    /// </summary>
    public sealed class VariableValueConverter
    {
        /// <summary>
        /// Gets instance of <see cref="VariableValueConverter"/>.
        /// </summary>
        public static VariableValueConverter Instance { get; } = new VariableValueConverter();

        /// <summary>
        /// Creates buffer of values (including floating point numbers).
        /// </summary>
        /// <param name="value">Value to pack into buffer.</param>
        /// <param name="variableType">Type of value to pack.</param>
        /// <returns>Instance of <see cref="byte[]"/>.</returns>
        public byte[] ConvertFrom(object value, VariableType variableType)
        {
            // array can't be converted, return as is
            if (value is byte[] asArray)
            {
                // Byte arrays are returned unchanged whatever variableType asks for, so their
                // length is not checked against the type.
                return asArray;
            }
            if (value == null)
            {
                // After this a null value takes the unsigned path, so it packs as zero: 1 zero
                // byte for Byte, 2 for UInt, 4 for Long.
                value = 0U; // default null to uint until RPM will support arrays
            }

            var type = value.GetType();
            // The narrowing function brings the value within the target range before the final
            // Convert call. For example, a short -5 with UInt becomes 0 and then the bytes 00 00.
            switch (variableType)
            {
                case VariableType.Boolean:
                case VariableType.Byte:
                    var number1 = GetFunc(type)(value, variableType);
                    return new[] { Convert.ToByte(number1) };
                // For example, 258 packs as the two bytes of ushort 258. Their order follows
                // BitConverter.IsLittleEndian.
                case VariableType.UInt:
                    var number2 = GetFunc(type)(value, variableType);
                    return BitConverter.GetBytes(Convert.ToUInt16(number2));
                case VariableType.Long:
                case VariableType.Boolean32:
                    var number3 = GetFunc(type)(value, variableType);
                    return BitConverter.GetBytes(Convert.ToUInt32(number3));
                case VariableType.Float:
                    var number = GetFunc(type)(value, variableType);
                    return BitConverter.GetBytes(Convert.ToSingle(number));
                // Any VariableType without a case here, on either path, ends in
                // GeneratorException.
                default:
                    throw new GeneratorException(Resources.String2);
            }
        }

        /// <summary>
        /// Extracts values from buffer.
        /// </summary>
        /// <param name="value">Array to be converted.</param>
        /// <param name="variableType">Type of value to unpack.</param>
        /// <returns>Instance of <see cref="Object"/>.</returns>
        public object ConvertTo(object value, VariableType variableType)
        {
            // A byte[] is decoded. For any other object, value.GetType() is used, so a null value
            // here throws NullReferenceException.
            var arr = value as byte[];

            switch (variableType)
            {
                case VariableType.Boolean:
                case VariableType.Boolean32:
                    // For a buffer, any nonzero byte gives 1. For example, 00 02 00 00 gives
                    // (byte)1.
                    return arr == null ? 
                        GetFunc(value.GetType())(value, variableType) : 
                        (arr.Any(item => item != 0) ? (byte)1 : (byte)0);
                case VariableType.Byte:
                    return arr == null ? 
                        GetFunc(value.GetType())(value, variableType) : 
                        arr[0];
                case VariableType.UInt:
                    // BitConverter reads from index 0. A buffer shorter than the type's size (2
                    // bytes here, 4 for Long and Float) makes it throw.
                    return arr == null ? 
                        GetFunc(value.GetType())(value, variableType) : 
                        BitConverter.ToUInt16(arr, 0);
                case VariableType.Long:
                    return arr == null ?
                        GetFunc(value.GetType())(value, variableType) : 
                        BitConverter.ToUInt32(arr, 0);
                case VariableType.Float:
                    return arr == null ? 
                        GetFunc(value.GetType())(value, variableType) : 
                        BitConverter.ToSingle(arr, 0);
                default:
                    throw new GeneratorException(Resources.String2);
            }
        }

        #region Private

        /// <summary>
        /// Lookup is by exact runtime type, so double, decimal, sbyte, ulong and enums are not
        /// found and GetFunc throws NotSupportedException. bool uses the unsigned path, because
        /// Convert.ToUInt32(true) is 1.
        /// </summary>
        private readonly Dictionary<Type, Func<object, VariableType, object>> _converters;
        private VariableValueConverter()
        {
            _converters = new Dictionary<Type, Func<object, VariableType, object>>
            {
                {typeof(float), ConvertFromSingle},
                {typeof(uint), ConvertFromUnsigned},
                {typeof(int), ConvertFromSigned},
                {typeof(long), ConvertFromSigned},
                {typeof(ushort), ConvertFromUnsigned},
                {typeof(short), ConvertFromSigned},
                {typeof(bool), ConvertFromUnsigned},
                {typeof(byte), ConvertFromUnsigned},
                {typeof(string), ConvertFromString}
            };
        }

        /// <summary>
        /// Clamps a float to the target range instead of letting the cast wrap. For example, -3.5f
        /// with Long gives 0U, and 70000f with UInt gives 65535.
        /// </summary>
        private static object ConvertFromSingle(object value, VariableType variableType)
        {
            var val = (float)value;
            switch (variableType)
            {
                case VariableType.Long:
                    if (val < 0)
                    {
                        return 0U;
                    }

                    if ((val - uint.MaxValue) > 0)
                    {
                        return uint.MaxValue;
                    }

                    // Going through decimal truncates toward zero: 2.9f gives 2U.
                    return (uint)(decimal)val;
                case VariableType.UInt:
                    if (val < 0)
                    {
                        return (ushort)0;
                    }

                    if ((val - ushort.MaxValue) > 0)
                    {
                        return ushort.MaxValue;
                    }

                    return (ushort)val;
                case VariableType.Byte:
                    if (val < 0)
                    {
                        return (byte)0;
                    }

                    if ((val - byte.MaxValue) > 0)
                    {
                        return byte.MaxValue;
                    }

                    return (byte)val;
                case VariableType.Float:
                    return value;
                // Fractions below 1 count as false: 0.4f gives (uint)0, so 0, while 1.2f gives 1.
                // Values above uint.MaxValue give 1.
                case VariableType.Boolean:
                case VariableType.Boolean32:
                    if (val < 0)
                    {
                        return (byte)0;
                    }

                    if ((val - uint.MaxValue) > 0)
                    {
                        return (byte)1;
                    }

                    return (byte)((uint)val == 0 ? 0 : 1);
                default:
                    throw new ArgumentOutOfRangeException(nameof(variableType), variableType, null);
            }
        }

        /// <summary>
        /// Numeric text is parsed by Convert.ToUInt32, which throws FormatException on non-digits
        /// and OverflowException on negative text.
        /// </summary>
        private static object ConvertFromString(object value, VariableType variableType)
        {
            var val = (string)value;
            switch (variableType)
            {
                case VariableType.Long:
                    return Convert.ToUInt32(val);
                case VariableType.UInt:
                    return (ushort)Convert.ToUInt32(val);
                case VariableType.Byte:
                    return (byte)Convert.ToUInt32(val);
                case VariableType.Float:
                {
                    // The two infinity symbols are matched exactly. Otherwise a comma becomes a
                    // dot and the text is parsed with the invariant culture, so "3,14" gives
                    // 3.14f.
                    switch (val)
                    {
                        case "∞":
                            return float.PositiveInfinity;
                        case "-∞":
                            return float.NegativeInfinity;
                        default:
                            return Convert.ToSingle(
                                val.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
                case VariableType.Boolean:
                case VariableType.Boolean32:
                    return (uint)(Convert.ToUInt32(val) == 0 ? 0 : 1);
                default:
                    throw new ArgumentOutOfRangeException(nameof(variableType), variableType, null);
            }
        }

        private static object ConvertFromUnsigned(object value, VariableType variableType)
        {
            switch (variableType)
            {
                case VariableType.Long:
                    return Convert.ToUInt32(value);
                case VariableType.UInt:
                    return (ushort)Convert.ToUInt32(value);
                case VariableType.Byte:
                    return (byte)Convert.ToUInt32(value);
                case VariableType.Float:
                    return Convert.ToSingle(value);
                case VariableType.Boolean:
                case VariableType.Boolean32:
                    return (byte)(Convert.ToUInt32(value) == 0 ? 0 : 1);
                default:
                    throw new ArgumentOutOfRangeException(nameof(variableType), variableType, null);
            }
        }

        /// <summary>
        /// Widens to long first, then clamps negatives to zero with Math.Max. For example, int -7
        /// with Byte gives 0, and long 9 with Boolean gives 1.
        /// </summary>
        private static object ConvertFromSigned(object value, VariableType variableType)
        {
            var val = Convert.ToInt64(value);
            switch (variableType)
            {
                case VariableType.Long:
                    return (uint)Math.Max(val, 0);
                case VariableType.UInt:
                    return (ushort)Math.Max(val, 0);
                case VariableType.Byte:
                    return (byte)Math.Max(val, 0);
                case VariableType.Float:
                    return Convert.ToSingle(value);
                case VariableType.Boolean:
                case VariableType.Boolean32:
                    return (byte)(Math.Max(val, 0) == 0 ? 0 : 1);
                default:
                    return (uint)(float)value;
            }
        }

        /// <summary>
        /// Throws NotSupportedException for any type missing from _converters, before any narrowing
        /// is tried.
        /// </summary>
        private Func<object, VariableType, object> GetFunc(Type valueType)
        {
            if (!_converters.TryGetValue(valueType, out var method))
            {
                throw new NotSupportedException();
            }
            return method;
        }

        #endregion
    }
}
