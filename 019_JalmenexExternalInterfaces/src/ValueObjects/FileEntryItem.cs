/*
 * Keeps a file path and byte buffer from construction; Save writes the whole buffer to that path.
 */
using System;
using System.IO;
using Jalmenex.ExternalInterfaces.Interfaces;

namespace Jalmenex.ExternalInterfaces.ValueObjects
{
    public sealed class FileEntryItem : IEntryItem
    {
        private readonly string _fileName;
        private readonly byte[] _data;

        public FileEntryItem(string fileName, byte[] data)
        {
            // Nulls are rejected here, so Save can use both fields without checks.
            _fileName = fileName ?? throw new ArgumentNullException(nameof(fileName));
            _data = data ?? throw new ArgumentNullException(nameof(data));
        }

        public void Save()
        {
            // File.Create truncates any existing file; disposing the stream closes it.
            using (var fs = File.Create(_fileName))
            {
                fs.Write(_data, 0, _data.Length);
            }
        }
    }
}
