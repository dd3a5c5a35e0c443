/*
 * Binding converter that copies a GDI+ bitmap into a frozen WPF image by encoding it as PNG in
 * memory. Non-bitmap values give null, and converting back throws.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Bitmap = System.Drawing.Bitmap;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

public sealed class BitmapToImageSourceConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is not Bitmap bitmap)
            return null;
        
        var image = new BitmapImage();
        using (var stream = new MemoryStream())
        {
            bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            stream.Position = 0;
            image.BeginInit();
            image.StreamSource = stream;
            // OnLoad reads all the data in EndInit, so disposing the stream afterwards is fine.
            // Freeze makes the image read-only and usable across threads.
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.EndInit();
            image.Freeze();
            return image;
        }
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
