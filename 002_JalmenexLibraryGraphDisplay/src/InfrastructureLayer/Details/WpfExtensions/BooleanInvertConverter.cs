/*
 * Binding converter that negates a bool in both directions. Any non-bool value, including null,
 * becomes false rather than an error.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

public class BooleanInvertConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		if (value is bool val)
			return !val;
		return false;
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		if (value is bool val)
			return !val;
		return false;
	}
}
