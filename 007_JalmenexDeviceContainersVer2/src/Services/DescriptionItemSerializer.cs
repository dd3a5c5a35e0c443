using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Jalmenex.DeviceContainersVer2.Services
{
  /// <summary>
  /// Reads and writes description files as code page 1251 text.
  /// </summary>
  public sealed class DescriptionItemSerializer
  {
    public static IEnumerable<DescriptionItem> Deserialze(Stream stream)
    {
      var parser = new DescriptionParser();
      // The final true lets a byte order mark override 1251; the reader is not disposed and the
      // stream stays open.
      var sr = new StreamReader(stream, Encoding.GetEncoding(1251), true);
      return parser.Parse(sr.ReadToEnd());
    }

    public static IEnumerable<byte> Serialize(IEnumerable<DescriptionItem> tags)
    {
      var parser = new DescriptionParser();
      return Encoding.GetEncoding(1251).GetBytes(parser.Format(tags));
    }
  }
}
