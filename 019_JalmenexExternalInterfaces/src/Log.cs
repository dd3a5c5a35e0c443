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
            // Create truncates, so a shorter log leaves no old bytes after the new text.
            _streamWriter = new StreamWriter(File.Create(fileName));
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
