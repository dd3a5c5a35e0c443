using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using TransportLevel.Interfaces;

namespace TransportLevel.Converters
{
    /// <summary>
    /// Type conversion from byte array to Single
    /// </summary>
    [Serializable]
    public sealed class SingleValueConverter : ITypeValueConverter, IObjectReference
    {
        /// <summary>
        /// GetRealObject returns this instance, so a deserialized converter is always the shared
        /// one.
        /// </summary>
        private static readonly ITypeValueConverter _instance = new SingleValueConverter();

        /// <summary>
        /// Gets the single instance of the converter.
        /// </summary>
        public static ITypeValueConverter Instance
        {
            get { return _instance; }
        }

        private SingleValueConverter()
        {
        }

        #region Implementation of ITypeValueConverter

        public object ConvertTo(IEnumerable<byte> data)
        {
            // Big-endian, as in Int32ValueConverter: 3F 80 00 00 gives 1.0. Fewer than four bytes
            // throws.
            return BitConverter.ToSingle(data.Reverse().ToArray(), 0);
        }

        public IEnumerable<byte> ConvertFrom(object value)
        {
            // Convert.ToSingle narrows a double, so precision beyond float is lost before the
            // bytes are reversed.
            return BitConverter.GetBytes(Convert.ToSingle(value)).Reverse();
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
