using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using TransportLevel.Interfaces;

namespace TransportLevel.Converters
{
    /// <summary>
    /// Type conversion from byte array
    /// </summary>
    [Serializable]
    public sealed class VoidValueConverter : ITypeValueConverter, IObjectReference
    {
        /// <summary>
        /// The only instance; the constructor is private, so every user shares this one object.
        /// </summary>
        private static readonly ITypeValueConverter _instance = new VoidValueConverter();

        /// <summary>
        /// Gets the single instance of the converter.
        /// </summary>
        public static ITypeValueConverter Instance
        {
            get { return _instance; }
        }

        private VoidValueConverter()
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
            // The input is never read, so any sequence, including an empty one, gives an empty
            // string.
            return string.Empty;
        }

        /// <summary>
        /// Converts the <paramref name="value"/> to an array of bytes.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>Array of bytes.</returns>
        public IEnumerable<byte> ConvertFrom(object value)
        {
            // The value is ignored and nothing goes on the wire; a new empty array is returned on
            // each call.
            return new byte[] {};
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
