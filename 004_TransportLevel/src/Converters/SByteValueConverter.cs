using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using TransportLevel.Interfaces;

namespace TransportLevel.Converters
{
    /// <summary>
    /// Type conversion from byte array to SByte
    /// </summary>
    [Serializable]
    public sealed class SByteValueConverter : ITypeValueConverter, IObjectReference
    {
        /// <summary>
        /// The only instance; the constructor is private, so every user shares this one object.
        /// </summary>
        private static readonly ITypeValueConverter _instance = new SByteValueConverter();

        /// <summary>
        /// Gets the single instance of the converter.
        /// </summary>
        public static ITypeValueConverter Instance
        {
            get { return _instance; }
        }

        private SByteValueConverter()
        {
        }

        #region Implementation of ITypeValueConverter

        /// <summary>
        /// Converts the specified bytes.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        public object ConvertTo(IEnumerable<byte> data)
        {
            // Only the first byte is read and any further bytes are ignored. An empty sequence
            // throws ArgumentOutOfRangeException. Byte 0xFF becomes -1 in the default unchecked
            // context.
            return (sbyte) data.ElementAt(0);
        }

        /// <summary>
        /// Converts the <paramref name="value"/> to an array of bytes.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>Array of bytes.</returns>
        public IEnumerable<byte> ConvertFrom(object value)
        {
            // Widened to Int16 and cut to its first byte. On a little-endian machine that byte is
            // the low one, so -1 gives FF FF and then FF. Values outside -128..127 throw
            // OverflowException.
            return BitConverter.GetBytes((Int16)Convert.ToSByte(value)).Take(1);
        }

        #endregion

        #region Implementation of IObjectReference

        /// <summary>
        /// Returns the real object that should be deserialized, rather than the object that the serialized stream specifies.
        /// </summary>
        /// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext"/> that specifies the source for this deserialization.</param>
        /// <returns>
        /// The real object that is to be deserialized.
        /// </returns>
        public object GetRealObject(StreamingContext context)
        {
            // Deserializing hands back the shared instance, so reference comparisons with Instance
            // still hold.
            return _instance;
        }

        #endregion
    }
}
