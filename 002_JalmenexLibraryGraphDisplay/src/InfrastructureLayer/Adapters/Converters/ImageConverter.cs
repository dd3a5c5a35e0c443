using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Newtonsoft.Json;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Converters
{
    public class ImageConverter : JsonConverter
    {
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // A null token becomes an empty array, and Bitmap then throws because the stream holds
            // no image data.
            using (var ms = new MemoryStream(Convert.FromBase64String(reader.Value?.ToString() ?? string.Empty)))
            {
                // Bitmap requires its stream to stay open for the bitmap's lifetime, so disposing
                // the stream here can make later use of the returned bitmap fail.
                return new Bitmap(ms);
            }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value is not Bitmap bitmap)
            {
                throw new InvalidOperationException();
            }

            // The picture is redrawn onto a fresh bitmap of the same size and format, so the bytes
            // saved come from a bitmap not tied to the source's stream.
            using var result = new Bitmap(bitmap.Width, bitmap.Height, bitmap.PixelFormat);
            using var graphics = Graphics.FromImage(result);
            var sourceRectangle = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
            var destinationRectangle = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
            graphics.DrawImage(bitmap, destinationRectangle, sourceRectangle, GraphicsUnit.Pixel);
            using var ms = new MemoryStream();
            result.Save(ms, ImageFormat.Bmp);
            // Newtonsoft writes a byte array as a base64 string, and ReadJson decodes it back the
            // same way.
            writer.WriteValue(ms.ToArray());
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Bitmap);
        }
    }
}
