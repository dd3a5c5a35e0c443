using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using TransportLevel.Interfaces;

namespace TransportLevel.Converters
{
    /// <summary>
    /// Type conversion from byte array to Byte
    /// </summary>
    [Serializable]
    public sealed class ByteValueConverter : ITypeValueConverter, IObjectReference
    {
        /// <summary>
        /// GetRealObject returns this instance, so deserialization always resolves to the one
        /// shared converter.
        /// </summary>
        private static readonly ITypeValueConverter _instance = new ByteValueConverter();

        /// <summary>
        /// Gets the single instance of the converter.
        /// </summary>
        public static ITypeValueConverter Instance
        {
            get { return _instance; }
        }

        private ByteValueConverter()
        {
        }

        #region Implementation of ITypeValueConverter

        public object ConvertTo(IEnumerable<byte> data)
        {
            // Only the first byte is read, and any further bytes are ignored. An empty sequence
            // throws ArgumentOutOfRangeException.
            return data.ElementAt(0);
        }

        public IEnumerable<byte> ConvertFrom(object value)
        {
            // Convert.ToByte throws OverflowException outside 0..255, e.g. for 256.
            return new[] { Convert.ToByte(value) };
        }

        #endregion

        #region Implementation of IObjectReference

        public object GetRealObject(StreamingContext context)
        {
            return _instance;
        }

        #endregion
    }
}
