/*
 * Binding converter that writes a GDI+ icon into an in-memory stream and loads it as a WPF image.
 * Non-icon values give null, and converting back throws.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Icon = System.Drawing.Icon;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

public sealed class IconToIconSourceConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is not Icon icon)
            return null;
        
        var image = new BitmapImage();
        using (var stream = new MemoryStream())
        {
            icon.Save(stream);
            stream.Position = 0;
            image.BeginInit();
            image.StreamSource = stream;
            // OnLoad decodes during EndInit, so the image keeps working after the stream is
            // disposed. Unlike the bitmap converter, the result is not frozen.
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.EndInit();
            return image;
        }
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
