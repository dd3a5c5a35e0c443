/*
 * Builds zip archives from named streams, either into a file or into a byte array, and reads them
 * back by matching entry names against a pattern. Callers collect entries with ZipEntryBuilder,
 * which rejects duplicate names, and pass its result to one of Zipper's Compress overloads. Each
 * entry is rewound, then written through AddEntryToZipArchive, and the file overload also closes
 * it. Extraction by pattern goes through one private ExtractEntry that demands exactly one match.
 * The directory methods pass every target path through GetEntryPath, which refuses paths outside
 * the chosen folder, and SeekStream rewinds any seekable stream before and after use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Jalmenex.ExternalInterfaces.Properties;

namespace Jalmenex.ExternalInterfaces
{
    /// <summary>
    /// Pairs an archive entry name with the stream holding its content; the constructor is
    /// internal, so outside code gets these only through ZipEntryBuilder.
    /// </summary>
    public sealed class ZipEntry
    {
        public string Name { get; }

        public Stream Stream { get; }

        internal ZipEntry(string name, Stream stream)
        {
            Name = name;
            Stream = stream;
        }
    }

    public sealed class ZipEntryBuilder
    {
        private readonly List<ZipEntry> _entries = new List<ZipEntry>();

        public ZipEntryBuilder AddEntry(string entryName, Stream entryStream)
        {
            // Names are compared case-sensitively here, so "A.txt" and "a.txt" are both accepted,
            // but AddEntryToZipArchive compares ignoring case and the second would then replace
            // the first inside the archive.
            if (_entries.Any(item =>
            {
                return string.Equals(item.Name, entryName, StringComparison.InvariantCulture);
            }))
            {
                throw new InvalidOperationException();
            }

            _entries.Add(new ZipEntry(entryName, entryStream));
            return this;
        }

        /// <summary>
        /// Hands back the internal list itself, so entries added after this call also appear in the
        /// returned sequence.
        /// </summary>
        public IEnumerable<ZipEntry> GetResult()
        {
            return _entries;
        }
    }

    public static class Zipper
    {
        private static readonly CompressionLevel CompressionLevel = CompressionLevel.Fastest;

        public static void Compress(IEnumerable<ZipEntry> zipEntries, string archiveFileName)
        {
            // Update mode keeps entries already in the archive file; an entry with a matching name
            // is replaced rather than duplicated.
            using (var archive = ZipFile.Open(archiveFileName, ZipArchiveMode.Update))
            {
                foreach (var item in zipEntries)
                {
                    item.Stream.SeekStream();
                    AddEntryToZipArchive(archive, item.Name, item.Stream);
                    // This overload closes each entry stream once it is copied; the byte-array
                    // overload below leaves them open for the caller.
                    item.Stream.Close();
                }
            }
        }

        public static byte[] Compress(IEnumerable<ZipEntry> zipEntries)
        {
            using (var outStream = new MemoryStream())
            {
                // leaveOpen is true so that disposing the archive, which writes the zip directory
                // into outStream, still leaves outStream usable for ToArray.
                using (var archive = new ZipArchive(outStream, ZipArchiveMode.Update, true))
                {
                    foreach (var item in zipEntries)
                    {
                        item.Stream.SeekStream();
                        AddEntryToZipArchive(archive, item.Name, item.Stream);
                    }
                }

                outStream.SeekStream();
                return outStream.ToArray();
            }
        }

        private static void AddEntryToZipArchive(ZipArchive archive, string entryName, Stream entryStream)
        {
            // Zip names use forward slashes, so "data\cfg.xml" is stored as "data/cfg.xml".
            var fileName = entryName.Replace("\\", "/");
            // A same-named entry, compared ignoring case, is deleted first so the archive never
            // holds two copies of one name.
            var exist = archive.Entries.FirstOrDefault(e => string.Equals(e.FullName, fileName, StringComparison.InvariantCultureIgnoreCase));
            exist?.Delete();

            using (var entryItemStream = archive.CreateEntry(fileName, CompressionLevel).Open())
            {
                entryItemStream.SetLength(entryStream.Length);
                entryStream.CopyTo(entryItemStream);
                entryItemStream.SeekStream();
            }
        }

        public static void Decompress(Stream archiveStream, Stream outputStream, string entryPattern)
        {
            // Both streams are rewound so the whole archive is read and the output is written from
            // its start; leaveOpen keeps archiveStream usable after the archive is disposed.
            outputStream.SeekStream();
            archiveStream.SeekStream();
            using (var archive = new ZipArchive(archiveStream, ZipArchiveMode.Read, true))
            {
                archive.ExtractEntry(entryPattern, outputStream);
                // Rewinding again lets the caller read the extracted bytes straight away.
                outputStream.SeekStream();
            }
        }

        private static void ExtractEntry(this ZipArchive archive, string entryPattern, Stream outputStream)
        {
            var searchPattern = entryPattern.Replace("\\", "/");
            // An entry matches when its bare name or its full path contains the pattern, ignoring
            // case; for pattern "cfg" both "a/cfg.xml" and "cfg.bak" match, which raises the
            // exception below.
            var entryList = archive.Entries
                .Where(item => item.Name.Contains(searchPattern, StringComparison.OrdinalIgnoreCase) ||
                               item.FullName.Contains(searchPattern, StringComparison.OrdinalIgnoreCase))
                .ToList();
            if (entryList.Count > 1)
            {
                throw new DecompressException(Resources.TwoEntriesMatchPattern);
            }

            // With no match, the exception message includes the slash-converted pattern.
            using (var entryStream = (entryList.FirstOrDefault() ?? throw new DecompressException(string.Format(Resources.ArchiveContentNotDefine, searchPattern))).Open())
            {
                entryStream.CopyTo(outputStream);
                entryStream.Close();
            }
        }

        /// <summary>
        /// Used by ExtractEntry; the two-argument Contains calls in ContainsEntry resolve to
        /// string.Contains instead, which is case-sensitive and gets no backslash conversion.
        /// </summary>
        private static bool Contains(this string text, string value, StringComparison comparison)
        {
            return text.IndexOf(value, comparison) >= 0;
        }

        public static bool IsZipped(string fileName)
        {
            try
            {
                // Only InvalidDataException means "not a zip"; a missing or locked file still
                // throws.
                using (ZipFile.OpenRead(fileName))
                {
                    return true;
                }
            }
            catch (InvalidDataException)
            {
                return false;
            }
        }

        public static bool IsZipped(Stream stream)
        {
            // The stream is rewound before probing and again in finally, so the caller finds it at
            // position 0 whatever the result.
            stream.SeekStream();
            try
            {
                using (new ZipArchive(stream, ZipArchiveMode.Read, true))
                {
                    return true;
                }
            }
            catch (InvalidDataException)
            {
                return false;
            }
            finally
            {
                stream.SeekStream();
            }
        }

        public static bool ContainsEntry(this string fileName, string entryPattern)
        {
            using (var archive = ZipFile.OpenRead(fileName))
            {
                return archive.Entries.Any(
                    e => e.Name.Contains(entryPattern) || e.FullName.Contains(entryPattern));
            }
        }

        public static bool ContainsEntry(Stream archivedStream, string entryPattern)
        {
            archivedStream.SeekStream();
            var archive = new ZipArchive(archivedStream);
            return archive.Entries.Any(e => e.Name.Contains(entryPattern) || e.FullName.Contains(entryPattern));
        }

        /// <summary>
        /// Returns null when no entry or more than one entry matches the pattern; other failures
        /// propagate.
        /// </summary>
        public static byte[] ExtractEntry(string entryPattern, string zipFileName)
        {
            try
            {
                using (var res = new MemoryStream())
                {
                    using (var archive = ZipFile.Open(zipFileName, ZipArchiveMode.Read))
                    {
                        archive.ExtractEntry(entryPattern, res);
                    }

                    res.SeekStream();
                    return res.ToArray();
                }
            }
            catch (DecompressException)
            {
                return null;
            }
        }

        public static bool TryExtractEntryToDirectory(string entryPattern, string zipFileName, string directory)
        {
            using (var archive = ZipFile.Open(zipFileName, ZipArchiveMode.Read))
            {
                // Unlike the pattern search, this needs an exact, case-insensitive match on the
                // full path or the bare name; the first such entry wins and an existing file is
                // overwritten.
                var entryToExtract = archive.Entries.FirstOrDefault(e =>
                    e.FullName.Equals(entryPattern, StringComparison.InvariantCultureIgnoreCase)
                 || e.Name.Equals(entryPattern, StringComparison.InvariantCultureIgnoreCase));
                if (entryToExtract == null)
                {
                    return false;
                }
                else
                {
                    var entryPath = GetEntryPath(directory, entryToExtract.FullName);
                    Directory.CreateDirectory(Path.GetDirectoryName(entryPath));
                    entryToExtract.ExtractToFile(entryPath, true);
                    return true;
                }
            }
        }

        /// <summary>
        /// Resolves an entry path under directory and throws IOException if it would land outside
        /// it; a null or empty directory means the current one.
        /// </summary>
        private static string GetEntryPath(string directory, string entryName)
        {
            var basePath = Path.GetFullPath(string.IsNullOrEmpty(directory) ? "." : directory);
            // The trailing separator makes the prefix test exact: without it, base "C:\out" would
            // also accept "C:\outside\x.txt".
            if (basePath[basePath.Length - 1] != Path.DirectorySeparatorChar && basePath[basePath.Length - 1] != Path.AltDirectorySeparatorChar)
            {
                basePath += Path.DirectorySeparatorChar;
            }

            // Example: base "C:\out\" with entry "../x.txt" resolves to "C:\x.txt", which fails
            // the check below.
            var fullPath = Path.GetFullPath(Path.Combine(basePath, entryName));
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
            {
                throw new IOException($"Entry '{entryName}' is outside the target directory.");
            }

            return fullPath;
        }

        public static void ExtractToDirectory(string directory, string zipFileName)
        {
            using (var archive = ZipFile.OpenRead(zipFileName))
            {
                foreach (var entry in archive.Entries)
                {
                    var entryPath = GetEntryPath(directory, entry.FullName);
                    Directory.CreateDirectory(Path.GetDirectoryName(entryPath));
                    // Entries with an empty Name are folder entries whose FullName ends in "/";
                    // for them only the directory is created.
                    if (entry.Name.Length > 0)
                    {
                        entry.ExtractToFile(entryPath, true);
                    }
                }
            }
        }

        /// <summary>
        /// Streams that cannot seek are left where they are, so such streams must already be at
        /// their start when passed in.
        /// </summary>
        private static void SeekStream(this Stream stream, SeekOrigin origin = SeekOrigin.Begin)
        {
            if (stream.CanSeek)
            {
                stream.Seek(0, origin);
            }
        }
    }
}
