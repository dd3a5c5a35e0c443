using System.Collections.Generic;

namespace TransportLevel.Interfaces
{
    /// <summary>
    /// Interface for the object that can convert from one type of values to another
    /// </summary>
    public interface ITypeValueConverter
    {
        /// <summary>
        /// Converts the specified bytes.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        object ConvertTo(IEnumerable<byte> data);

        /// <summary>
        /// Converts the <paramref name="value"/> to an array of bytes.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>Array of bytes.</returns>
        IEnumerable<byte> ConvertFrom(object value);
    }
}
