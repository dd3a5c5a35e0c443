using System;
using System.IO;

namespace Jalmenex.ExternalInterfaces
{
    public sealed class Log : IDisposable
    {
        private readonly StreamWriter _streamWriter;
        private bool _disposed;

        public Log(string fileName)
        {
            // OpenWrite does not truncate, so a shorter log leaves old bytes after the new text.
            _streamWriter = new StreamWriter(File.OpenWrite(fileName));
        }

        public void Write(string text)
        {
            _streamWriter.WriteLine(text);
        }

        public void Dispose()
        {
            // Repeated Dispose calls are ignored.
            if (_disposed) return;
            _streamWriter.Dispose();
            _disposed = true;
        }
    }
}
