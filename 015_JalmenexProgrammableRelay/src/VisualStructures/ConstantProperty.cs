/*
 * Writes a constant value straight into the visualizer stream: a header byte and then the value's
 * bytes. The constructor packs the value at once for its VariableType and picks a two-bit mask.
 * The mask pairs with the payload length: 0 for one byte, 1 for two, 2 for four.
 */
using Jalmenex.General.Interfaces;
using System;
using System.Collections.Generic;
using Jalmenex.ProgrammableRelay.Properties;

namespace Jalmenex.ProgrammableRelay.VisualStructures
{
    /// <summary>
    /// Свойство, устанавливающее константное значение.
    /// </summary>
    public sealed class ConstantProperty : VisualBaseProperty
    {
        private readonly IList<byte> _binaryData;
        private readonly byte _mask;

        /// <inheritdoc />
        public ConstantProperty(int id, object value, VariableType typeVariable)
            : base(id)
        {
            switch (typeVariable) 
            {
                case VariableType.Boolean:
                    _mask = 0;
                    // The value goes through ToString and bool.Parse, so "True" or false works,
                    // but a number such as 1 throws FormatException.
                    _binaryData = new[] { Convert.ToByte(bool.Parse(value.ToString())) };
                    break;
                case VariableType.Byte:
                    _mask = 0;
                    _binaryData = new[] { Convert.ToByte(value) };
                    break;
                case VariableType.UInt:
                    _mask = 1;
                    _binaryData = BitConverter.GetBytes(Convert.ToUInt16(value));
                    break;
                case VariableType.Float:
                    _mask = 2;
                    _binaryData = BitConverter.GetBytes(Convert.ToSingle(value));
                    break;
                case VariableType.Long:
                    _mask = 2;
                    _binaryData = BitConverter.GetBytes(Convert.ToUInt32(value));
                    break;
                default:
                    // Boolean32 has no case here, so it is rejected along with any other type not
                    // listed.
                    throw new NotSupportedException(string.Format(Resources.TypeNotDefined, typeVariable));
            }
        }

        /// <inheritdoc />
        protected internal override void Build(IDataWriter stream, ref int address)
        {
            // The id takes the bits above the two mask bits. For example, id 5 with a Byte value 7
            // writes 0x14, then 0x07, and address grows by 2.
            var data = new List<byte> { (byte)(_id << VisualBaseObject.ShortOffsetSize | _mask) };
            data.AddRange(_binaryData);

            var dataToWrite = data.ToArray();

            stream.Write(dataToWrite);

            address += dataToWrite.Length;
        }
    }
}
