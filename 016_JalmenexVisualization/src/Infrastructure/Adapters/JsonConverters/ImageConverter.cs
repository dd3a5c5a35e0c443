using System.Drawing;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Jalmenex.Visualization.Infrastructure.Adapters.JsonConverters
{
    /// <summary>
    /// Stores an image as a base64 string of its encoded bytes.
    /// </summary>
    public sealed class ImageConverter : JsonConverter<Image>
    {
        private readonly System.Drawing.ImageConverter _imageConverter = new();

        public override Image Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // A JSON null or non-string token fails here instead of producing an empty image.
            var buffer = Convert.FromBase64String(reader.GetString() ?? throw new JsonException());
            var memoryStream = new MemoryStream(buffer);

            // The stream stays open for the image's lifetime, since GDI+ images can still need their
            // source stream after loading.
            return Image.FromStream(memoryStream);
        }

        public override void Write(Utf8JsonWriter writer, Image value, JsonSerializerOptions options)
        {
            writer.WriteStringValue(Convert.ToBase64String((byte[])_imageConverter.ConvertTo(value, typeof(byte[]))));
        }
    }
}
