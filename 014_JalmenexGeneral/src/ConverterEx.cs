/*
 * Turns a boxed number into its BitConverter bytes, choosing the conversion from a table keyed by
 * target type that is built once when the class initializes. The three ChangeType overloads differ
 * only in how they pick the target type: passed explicitly, taken from the value's runtime type,
 * or given as a type argument.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Jalmenex.General {
    public static class ConverterEx {
        private static readonly Dictionary<Type, Func<object, byte[]>> converters = InitializeConverters();

        private static Dictionary<Type, Func<object, byte[]>> InitializeConverters() {
            return new Dictionary<Type, Func<object, byte[]>>() {
                { typeof(byte), value => BitConverter.GetBytes((short)Convert.ToByte(value)) },
                { typeof(uint), value => BitConverter.GetBytes(Convert.ToUInt32(value)) },
                { typeof(int), value => BitConverter.GetBytes(Convert.ToInt32(value)) },
                { typeof(ushort), value => BitConverter.GetBytes(Convert.ToUInt16(value)) },
                { typeof(short), value => BitConverter.GetBytes(Convert.ToInt16(value)) },
                { typeof(float), value => BitConverter.GetBytes(Convert.ToSingle(value)) },
                { typeof(double), value => BitConverter.GetBytes(Convert.ToDouble(value)) },
                { typeof(long), value => BitConverter.GetBytes(Convert.ToInt64(value)) },
                { typeof(sbyte), value => BitConverter.GetBytes((short)Convert.ToSByte(value)) }
            };
        }

        public static byte[] ChangeType(Object value, Type type) {
            // A type missing from the table throws NotSupportedException. The Convert call inside
            // an entry can still throw when the value is out of range or cannot be converted.
            if(!converters.ContainsKey(type))
                throw new NotSupportedException(string.Format(Properties.Resources.ConverterDoesNotDataType, type));
            return converters[type](value);
        }

        public static byte[] ChangeType(Object value) {
            // A null value throws here, because GetType is called on it.
            return ChangeType(value, value.GetType());
        }

        public static byte[] ChangeType<T>(Object value) where T : struct {
            return ChangeType(value, typeof(T));
        }
    }
}
