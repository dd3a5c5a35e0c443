/*
 * Converts between streams or bytes and DescriptionItem sequences through DescriptionParser,
 * decoding and encoding the text with a code page. The static pair always uses 1251, while the
 * instance methods use CodePage, which can be changed.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace Jalmenex.DeviceContainersVer2.Services
{
  /// <summary>
  /// Reads and writes description files as code page 1251 text; an instance uses its CodePage.
  /// </summary>
  public sealed class DescriptionItemSerializer : IDescriptionItemSerializer
  {
    public int CodePage { get; set; } = 1251;

    public static IEnumerable<DescriptionItem> Deserialze(Stream stream)
    {
      var parser = new DescriptionParser();
      // With BOM detection on, a byte order mark at the start of the stream overrides the code
      // page when decoding.
      var sr = new StreamReader(stream, Encoding.GetEncoding(1251), true);
      return parser.Parse(sr.ReadToEnd());
    }

    public static IEnumerable<byte> Serialize(IEnumerable<DescriptionItem> tags)
    {
      var parser = new DescriptionParser();
      return Encoding.GetEncoding(1251).GetBytes(parser.Format(tags));
    }

    public IEnumerable<DescriptionItem> Deserialize(Stream stream)
    {
      return new DescriptionParser().Parse(new StreamReader(stream, Encoding.GetEncoding(CodePage), true).ReadToEnd());
    }

    public async Task<IEnumerable<DescriptionItem>> DeserializeAsync(Stream stream)
    {
      return new DescriptionParser().Parse(await new StreamReader(stream, Encoding.GetEncoding(CodePage), true).ReadToEndAsync());
    }

    /// <summary>
    /// Explicit implementation, reached only through the interface; called on the class itself,
    /// Serialize binds to the static version with code page 1251.
    /// </summary>
    IEnumerable<byte> IDescriptionItemSerializer.Serialize(IEnumerable<DescriptionItem> tags)
    {
      return Encoding.GetEncoding(CodePage).GetBytes(new DescriptionParser().Format(tags));
    }
  }
}
