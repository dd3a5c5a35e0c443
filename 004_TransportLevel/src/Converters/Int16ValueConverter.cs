using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using TransportLevel.Interfaces;

namespace TransportLevel.Converters
{
    /// <summary>
    /// Type conversion from byte array to Int16
    /// </summary>
    [Serializable]
    public sealed class Int16ValueConverter : ITypeValueConverter, IObjectReference
    {
        private static readonly ITypeValueConverter _instance = new Int16ValueConverter();

        /// <summary>
        /// Gets the single instance of the converter.
        /// </summary>
        public static ITypeValueConverter Instance
        {
            get { return _instance; }
        }

        private Int16ValueConverter()
        {
        }

        #region Implementation of ITypeValueConverter

        public object ConvertTo(IEnumerable<byte> data)
        {
            // Most significant byte first on the wire, as Uint16ValueConverter.
            return BitConverter.ToInt16(data.Reverse().ToArray(), 0);
        }

        public IEnumerable<byte> ConvertFrom(object value)
        {
            return BitConverter.GetBytes(Convert.ToInt16(value)).Reverse();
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
