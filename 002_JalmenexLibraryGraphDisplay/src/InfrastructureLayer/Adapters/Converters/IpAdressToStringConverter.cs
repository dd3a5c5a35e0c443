using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Data;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Converters;

internal class IpAdressToStringConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value == null)
        {
            throw new NotImplementedException();
        }
        // The reverse puts the most significant byte first on little-endian machines, so
        // 0xC0A80001 prints as 192.168.0.1.
        var valueBytes = BitConverter.GetBytes(System.Convert.ToUInt32(value));
        return new IPAddress(valueBytes.Reverse().ToArray()).ToString();
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value == null)
        {
            throw new NotImplementedException();
        }
        var ipAddress = ConvertInputToIp(value.ToString()!);
        var valueBytes = ipAddress.GetAddressBytes().Reverse().ToArray();
        return BitConverter.ToUInt32(valueBytes, 0);
    }

    private static IPAddress ConvertInputToIp(string input)
    {
        try
        {
            var newInput = input.Trim('.');
            var separatorsCount = newInput.Trim('.').Split('.').ToList().Count;
            for (int i = separatorsCount; i < 4; i++)
            {
                newInput += ".0";
            }
            // Leading zeros are stripped from each number so "010" is read as 10.
            return IPAddress.Parse(Regex.Replace(newInput, @"0*([0-9]+)", @"${1}"));
        }
        catch (Exception)
        {
            return IPAddress.Any;
        }
    }
}
