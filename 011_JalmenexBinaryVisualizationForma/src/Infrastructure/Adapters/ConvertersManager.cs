/*
 * Turns property values into the byte arrays written to the binary visualization, choosing a
 * converter by the value's exact runtime type. Numbers use BitConverter in host byte order. Byte
 * and bool values are widened to two bytes, colours are packed as 32-bit ARGB, and strings become
 * NUL-terminated text in the configured encoding. A variable is written as the two-byte id that
 * the entities manager assigned to it, so those ids must already exist.
 */
using JalmenexFormatTreePacker;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Media;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters
{
    using Domain;
    using GraphicInterfaces;

    public class ConvertersManager
    {
        /// <summary>
        /// Each converter takes the value and the entities manager; only the variable converter
        /// reads the manager.
        /// </summary>
        public Dictionary<Type, Func<object, ICommonVisualizationEntitiesManager, byte[]>> TypeConverters { get; } = new Dictionary<Type, Func<object, ICommonVisualizationEntitiesManager, byte[]>>();

        private readonly Encoding _encoding;

        public ConvertersManager(Encoding encoding)
        {
            TypeConverters.Add(typeof(ushort), ConvertUInt16ToBytes);
            TypeConverters.Add(typeof(short), ConvertInt16ToBytes);
            TypeConverters.Add(typeof(uint), ConvertUInt32ToBytes);
            TypeConverters.Add(typeof(int), ConvertInt32ToBytes);
            TypeConverters.Add(typeof(byte), ConvertByteToBytes);
            TypeConverters.Add(typeof(bool), ConvertBoolToBytes);
            // The key is the System.Windows.Media colour type, so System.Drawing colours find no
            // converter here.
            TypeConverters.Add(typeof(Color), ConvertTo32BitColor);
            TypeConverters.Add(typeof(string), ConvertStringToBytes);
            TypeConverters.Add(typeof(IVariable), ConvertVariableToBytes);
            TypeConverters.Add(typeof(float), ConvertSingleToBytes);

            _encoding = encoding ?? throw new ArgumentNullException(nameof(encoding));
        }

        private byte[] ConvertSingleToBytes(object value, ICommonVisualizationEntitiesManager _) => BitConverter.GetBytes(Convert.ToSingle(value));

        private byte[] ConvertInt16ToBytes(object value, ICommonVisualizationEntitiesManager _) => BitConverter.GetBytes(Convert.ToInt16(value));

        private byte[] ConvertUInt16ToBytes(object value, ICommonVisualizationEntitiesManager _) => BitConverter.GetBytes(Convert.ToUInt16(value));

        private byte[] ConvertInt32ToBytes(object value, ICommonVisualizationEntitiesManager _) => BitConverter.GetBytes(Convert.ToInt32(value));

        private byte[] ConvertUInt32ToBytes(object value, ICommonVisualizationEntitiesManager _) => BitConverter.GetBytes(Convert.ToUInt32(value));

        /// <summary>
        /// Widening to short gives two bytes; for example true becomes 1, then {1, 0} on a
        /// little-endian host.
        /// </summary>
        private byte[] ConvertByteToBytes(object value, ICommonVisualizationEntitiesManager _) => BitConverter.GetBytes((short)Convert.ToByte(value));

        private byte[] ConvertBoolToBytes(object value, ICommonVisualizationEntitiesManager _) => BitConverter.GetBytes((short)Convert.ToByte(value));

        private byte[] ConvertTo32BitColor(object value, ICommonVisualizationEntitiesManager _)
        {
            Color color;
            if (value is Color type)
            {
                color = type;
            }
            else
            {
                throw new ArgumentException($"{nameof(ConvertTo32BitColor)} {value.GetType()}");
            }
            // Example: A=0xFF, R=0x10, G=0x20, B=0x30 packs to 0xFF102030, written as 30 20 10 FF
            // on a little-endian host.
            return BitConverter.GetBytes((
                   (uint)color.A << 24) |
                   ((uint)color.R << 16) |
                   ((uint)color.G << 8) |
                   ((uint)color.B << 0));
        }

        private byte[] ConvertStringToBytes(object value, ICommonVisualizationEntitiesManager _)
        {
            if (!(value is string strValue))
            {
                throw new ArgumentException($"{nameof(ConvertStringToBytes)} {value.GetType()}");
            }

            // Platform line breaks become a single \n, then a zero byte ends the string; "A\r\nB"
            // yields 'A', '\n', 'B', 0 in an ASCII-compatible encoding.
            var resultBytes = _encoding.GetBytes(strValue.Replace(Environment.NewLine, "\n")).ToList();
            resultBytes.Add(0);
            return resultBytes.ToArray();
        }

        private byte[] ConvertVariableToBytes(object value, ICommonVisualizationEntitiesManager manager)
        {
            if (value is not IVariable variable)
            {
                throw new ArgumentException($"{nameof(ConvertVariableToBytes)} {value.GetType()}");
            }

            // Emits the ushort id assigned during entity id assignment, two bytes long.
            return BitConverter.GetBytes(manager.GetVariableId(variable.Id));
        }
    }
}
