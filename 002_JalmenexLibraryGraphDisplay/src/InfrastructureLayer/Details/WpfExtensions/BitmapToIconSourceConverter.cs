/*
 * Binding converter that turns a GDI+ bitmap into a WPF image by way of a Win32 icon handle and an
 * in-memory icon stream. Any other value converts to null, and converting back throws.
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Bitmap = System.Drawing.Bitmap;
using Icon = System.Drawing.Icon;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

public sealed class BitmapToIconSourceConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is not Bitmap bitmap)
            return null;
        
        // GetHicon creates an unmanaged icon handle that must be released separately, so
        // DestroyIcon runs in the finally block even if saving or loading fails.
        var hIcon = bitmap.GetHicon();
        try
        {
            using var icon = Icon.FromHandle(hIcon);
            var image = new BitmapImage();
            using (var stream = new MemoryStream())
            {
                icon.Save(stream);
                stream.Position = 0;
                image.BeginInit();
                image.StreamSource = stream;
                // OnLoad decodes the whole stream during EndInit, so the image stays usable after
                // the stream is disposed when the using block ends.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.EndInit();
                return image;
            }
        }
        finally
        {
            DestroyIcon(hIcon);
        }
    }

    [DllImport("user32.dll", SetLastError = true)]
    private static extern bool DestroyIcon(IntPtr hIcon);

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
