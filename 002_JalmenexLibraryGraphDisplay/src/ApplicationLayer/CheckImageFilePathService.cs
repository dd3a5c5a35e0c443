/*
 * Accepts a path only when it names an existing file whose extension, ignoring case, is one of a
 * fixed list of JPEG and BMP extensions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer
{
    internal class CheckImageFilePathService : ICheckFilePathService
    {
        private readonly List<string> _supportedFormats = new List<string>
        {
                ".jpg",
                ".jpeg",
                ".jpe",
                ".bmp"
        };

        public bool CheckFilePath(string path)
        {
            // The existence check runs first and short-circuits, so a null or empty path is
            // rejected before Path.GetExtension and ToLowerInvariant run on it.
            return CheckFileExisting(path) && CheckFileExtension(path);
        }

        private bool CheckFileExtension(string path)
        {
            return _supportedFormats.Contains(Path.GetExtension(path).ToLowerInvariant());
        }

        private static bool CheckFileExisting(string path)
        {
            return !string.IsNullOrEmpty(path) && File.Exists(path);
        }
    }
}
