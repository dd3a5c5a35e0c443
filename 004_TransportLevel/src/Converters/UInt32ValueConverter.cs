using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using TransportLevel.Interfaces;

namespace TransportLevel.Converters
{
    /// <summary>
    /// Type conversion from byte array to UInt32
    /// </summary>
    [Serializable]
    public sealed class UInt32ValueConverter : ITypeValueConverter, IObjectReference
    {
        /// <summary>
        /// The only instance; the constructor is private, so every user shares this one object.
        /// </summary>
        private static readonly ITypeValueConverter _instance = new UInt32ValueConverter();

        /// <summary>
        /// Gets the single instance of the converter.
        /// </summary>
        public static ITypeValueConverter Instance
        {
            get { return _instance; }
        }

        private UInt32ValueConverter()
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
            byte[] source = data.Reverse().ToArray();
            byte[] result = new byte[4];
            // Short inputs are zero-filled in the high bytes. Wire 01 02 reverses to 02 01 00 00
            // and gives 258. Empty input gives 0, and more than four bytes makes ConstrainedCopy
            // throw ArgumentException.
            Array.ConstrainedCopy(source, 0, result, 0, source.Length);
            return BitConverter.ToUInt32(result, 0);
        }

        /// <summary>
        /// Converts the <paramref name="value"/> to an array of bytes.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>Array of bytes.</returns>
        public IEnumerable<byte> ConvertFrom(object value)
        {
            // This always emits four bytes, most significant first on a little-endian machine. The
            // value 258 becomes 00 00 01 02. Out-of-range values throw OverflowException.
            return BitConverter.GetBytes(Convert.ToUInt32(value)).Reverse();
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
