using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using TransportLevel.Interfaces;

namespace TransportLevel.Converters
{
    /// <summary>
    /// Type conversion from byte array to the device's real-time clock (DateTime)
    /// </summary>
    [Serializable]
    public sealed class RealTimeValueConverter : ITypeValueConverter, IObjectReference
    {
        private static readonly ITypeValueConverter _instance = new RealTimeValueConverter();

        /// <summary>
        /// Gets the single instance of the converter.
        /// </summary>
        public static ITypeValueConverter Instance
        {
            get { return _instance; }
        }

        private RealTimeValueConverter()
        {
        }

        #region Implementation of ITypeValueConverter

        public object ConvertTo(IEnumerable<byte> data)
        {
            // The clock's layout: second, minute, hour, day of week, date, month, year of the century.
            byte[] bytes = data.ToArray();
            return new DateTime(2000 + bytes[6], bytes[5], bytes[4], bytes[2], bytes[1], bytes[0]);
        }

        public IEnumerable<byte> ConvertFrom(object value)
        {
            DateTime time = Convert.ToDateTime(value);
            return new[] { (byte)time.Second, (byte)time.Minute, (byte)time.Hour, (byte)time.DayOfWeek, (byte)time.Day, (byte)time.Month, (byte)(time.Year % 100) };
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
