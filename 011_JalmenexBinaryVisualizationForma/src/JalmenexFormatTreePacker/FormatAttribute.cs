using System;

namespace JalmenexFormatTreePacker
{
    /// <summary>
    /// One attribute of a tree object: a byte id, a byte that tells how the value is stored, and
    /// the value bytes as the formatters wrote them.
    /// </summary>
    public class FormatAttribute
    {
        public byte Id { get; }
        public byte ValueType { get; }
        public byte[] Value { get; }

        public FormatAttribute(byte id, byte valueType, byte[] value)
        {
            Id = id;
            ValueType = valueType;
            Value = value ?? throw new ArgumentNullException(nameof(value));
        }

        public override string ToString()
        {
            return $"Attribute Id={Id} ValueType={ValueType} Length={Value.Length} Value={BitConverter.ToString(Value)}";
        }
    }
}
