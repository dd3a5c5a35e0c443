using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using TransportLevel.Interfaces;

namespace TransportLevel.Converters
{
    /// <summary>
    /// Type conversion from byte array to UInt16
    /// </summary>
    [Serializable]
    public sealed class Uint16ValueConverter : ITypeValueConverter, IObjectReference
    {
        /// <summary>
        /// The only instance; the constructor is private, so every user shares this one object.
        /// </summary>
        private static readonly ITypeValueConverter _instance = new Uint16ValueConverter();

        /// <summary>
        /// Gets the single instance of the converter.
        /// </summary>
        public static ITypeValueConverter Instance
        {
            get { return _instance; }
        }

        private Uint16ValueConverter()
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
            // The reversal puts the most significant byte first on the wire when the machine is
            // little-endian, so 12 34 reads as 0x1234. Fewer than two bytes makes ToUInt16 throw.
            return BitConverter.ToUInt16(data.Reverse().ToArray(), 0);
        }

        /// <summary>
        /// Converts the <paramref name="value"/> to an array of bytes.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>Array of bytes.</returns>
        public IEnumerable<byte> ConvertFrom(object value)
        {
            // This mirrors ConvertTo, so 0x1234 becomes 12 34. Negative or larger than 65535
            // values throw OverflowException in Convert.ToUInt16.
            return BitConverter.GetBytes(Convert.ToUInt16(value)).Reverse();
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
