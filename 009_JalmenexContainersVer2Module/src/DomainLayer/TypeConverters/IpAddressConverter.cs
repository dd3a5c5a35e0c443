/*
 * Converts between dotted IPv4 text and a uint property value. ConvertFrom checks the characters,
 * splits the text on dots into four decimal octets and packs them with BitConverter. ConvertTo
 * unpacks the uint with BitConverter and prints the bytes from the highest index to the lowest, so
 * the two directions mirror each other. The single shared object is reached through Instance.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Jalmenex.ExternalInterfaces.Properties;

namespace Jalmenex.ContainersVer2Module.DomainLayer.TypeConverters
{
    public class IpAddressConverter : TypeConverter
    {
        private static readonly TypeConverter _instance = new IpAddressConverter();

        /// <summary>
        /// Возвращает экземпляр преобразователя IpAddressConverter
        /// </summary>
        public static TypeConverter Instance => _instance;

        private IpAddressConverter() { }

        /// <inheritdoc/>
        public override object ConvertFrom(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value)
        {
            if (value == null)
            {
                // Null becomes 0 rather than an error.
                return uint.MinValue;
            }

            var str = value as string;

            if (str == null)
            {
                // Non-string values are converted by the default uint converter.
                return TypeDescriptor.GetConverter(typeof(uint)).ConvertFrom(context, culture, value);
            }

            var permittedSymbols = new List<char>
            {
                '1', '2', '3', '4', '5', '6', '7', '8', '9', '0', '.'
            };

            // A 0x or 0X prefix is removed, and hex letters are added to the permitted characters.
            if (str.StartsWith("0x") || str.StartsWith("0X"))
            {
                str = str.Substring(2);
                permittedSymbols.AddRange(new[] { 'A', 'a', 'B', 'b', 'C', 'c', 'D', 'd', 'E', 'e', 'F', 'f' });
            }

            // Except yields distinct elements, so each bad character is listed once.
            var badSymbols = str.ToCharArray().Except(permittedSymbols).ToList();

            if (badSymbols.Count > 0)
            {
                throw new FormatException(string.Format(
                    Resources.WrongSymbols,
                    string.Join(",", badSymbols)));
            }

            try
            {
                var addressBytes = str.Split('.').Select(item => Convert.ToByte(item)).Reverse().ToArray();
                // Text with three or five parts is rejected the same way as a malformed number.
                if (addressBytes.Length != 4)
                {
                    throw new FormatException();
                }

                return BitConverter.ToUInt32(addressBytes, 0);
            }
            catch (FormatException)
            {
                // Every format failure in the block is reported with one wrong-IP-address message.
                throw new FormatException(Jalmenex.ContainersVer2Module.Properties.Resources.WrongIpAddressValue);
            }
        }

        /// <inheritdoc/>
        public override object ConvertTo(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value,
            Type destinationType)
        {
            if (destinationType != typeof(string))
            {
                // Other target types use the default converter for that type.
                return TypeDescriptor.GetConverter(destinationType).ConvertTo(context, culture, value, destinationType);
            }

            if (value == null)
            {
                return "0.0.0.0";
            }

            var bytes = BitConverter.GetBytes(Convert.ToUInt32(value));

            return $"{bytes[3]}.{bytes[2]}.{bytes[1]}.{bytes[0]}";
        }
    }
}
