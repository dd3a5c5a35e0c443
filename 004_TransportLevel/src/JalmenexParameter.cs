using System;
using TransportLevel.Interfaces;

namespace TransportLevel
{
    /// <summary>
    /// A device parameter as it goes to the relay: its hash, its value and the converter that turns the value into bytes.
    /// </summary>
    [Serializable]
    public sealed class JalmenexParameter
    {
        public JalmenexParameter(ushort hash, ITypeValueConverter valueConverter, bool hasIndex)
        {
            Hash = hash;
            ValueConverter = valueConverter;
            HasIndex = hasIndex;
        }

        public ushort Hash { get; }

        public ITypeValueConverter ValueConverter { get; }

        /// <summary>
        /// With an index the parameter is an element of an array parameter.
        /// </summary>
        public bool HasIndex { get; }

        public int Index { get; set; }

        public object Value { get; set; }
    }
}
