using System.IO;
using System.Text;
using Jalmenex.ExternalInterfaces;

namespace Jalmenex.Tests.ExternalInterfaces
{
    public class ZipperTests
    {
        private static MemoryStream Text(string text) => new MemoryStream(Encoding.UTF8.GetBytes(text));

        [Fact]
        public void Compressed_entries_come_back_and_extraction_overwrites()
        {
            var archive = Zipper.Compress(new ZipEntryBuilder().AddEntry("MetaData", Text("meta")).AddEntry("Dir\\Template", Text("template")).GetResult());

            var output = new MemoryStream();
            // The entry is picked by its name, and only its bytes are written to output.
            Zipper.Decompress(new MemoryStream(archive), output, "MetaData");
            Assert.Equal("meta", Encoding.UTF8.GetString(output.ToArray()));

            var directory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var zipFile = directory + ".zip";
            File.WriteAllBytes(zipFile, archive);
            try
            {
                Zipper.ExtractToDirectory(directory, zipFile);
                File.WriteAllText(Path.Combine(directory, "Dir", "Template"), "changed");
                // Extracting again over existing files replaces the changed file.
                Zipper.ExtractToDirectory(directory, zipFile);
                Assert.Equal("template", File.ReadAllText(Path.Combine(directory, "Dir", "Template")));
            }
            finally
            {
                // The temporary zip and directory are removed even when an assertion fails.
                File.Delete(zipFile);
                Directory.Delete(directory, true);
            }
        }

        [Fact]
        public void A_pattern_that_matches_two_entries_is_refused()
        {
            var archive = Zipper.Compress(new ZipEntryBuilder().AddEntry("a.txt", Text("1")).AddEntry("b.txt", Text("2")).GetResult());

            // ".txt" matches both entry names, and Decompress throws rather than picking one.
            Assert.Throws<DecompressException>(() => Zipper.Decompress(new MemoryStream(archive), new MemoryStream(), ".txt"));
        }
    }
}
