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
            // A null token yields no bitmap.
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            using (var ms = new MemoryStream(Convert.FromBase64String(reader.Value?.ToString() ?? string.Empty)))
            {
                // Bitmap requires its stream to stay open for the bitmap's lifetime, so the decoded
                // image is copied into a bitmap that does not depend on the stream.
                using (var image = new Bitmap(ms))
                {
                    return new Bitmap(image);
                }
            }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value is not Bitmap bitmap)
            {
                throw new InvalidOperationException();
            }

            // The picture is redrawn onto a fresh bitmap of the same size and format (indexed formats
            // become 32bpp ARGB), so the bytes saved come from a bitmap not tied to the source's stream.
            var pixelFormat = (bitmap.PixelFormat & PixelFormat.Indexed) != 0 ? PixelFormat.Format32bppArgb : bitmap.PixelFormat;
            using var result = new Bitmap(bitmap.Width, bitmap.Height, pixelFormat);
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
