using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using TransportLevel.Interfaces;

namespace TransportLevel.Converters
{
    /// <summary>
    /// Type conversion from byte array to String
    /// </summary>
    [Serializable]
    public sealed class StringValueConverter : ITypeValueConverter, IObjectReference
    {
        /// <summary>
        /// The only instance; the constructor is private, so every user shares this one object.
        /// </summary>
        private static readonly ITypeValueConverter _instance = new StringValueConverter();

        /// <summary>
        /// Gets the single instance of the converter.
        /// </summary>
        public static ITypeValueConverter Instance
        {
            get { return _instance; }
        }

        private StringValueConverter()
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
            // Bytes are decoded as code page 1251 in reverse order, the mirror of ConvertFrom.
            // Wire bytes 42 41 read as "AB". An empty sequence gives an empty string.
            return Encoding.GetEncoding(1251).GetString(data.Reverse().ToArray());
        }

        /// <summary>
        /// Converts the <paramref name="value"/> to an array of bytes.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>Array of bytes.</returns>
        public IEnumerable<byte> ConvertFrom(object value)
        {
            // The whole encoded string is reversed, not each character. "AB" encodes to 41 42 and
            // is sent as 42 41. A null value throws NullReferenceException from ToString.
            return Encoding.GetEncoding(1251).GetBytes(value.ToString()).Reverse();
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
