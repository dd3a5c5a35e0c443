using Jalmenex.LibraryGraphDisplay.DomainLayer;
using System.Diagnostics;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects
{
    /// <remarks>
    /// <para>
    /// DebuggerDisplay не содержит бинарные данные и хэш из-за того, что объектная модель отображается в дереве визуализации с помощю DebuggerDisplay.
    /// </para>
    /// </remarks>
    [DebuggerDisplay("ImagePath:{ImagePath} OriginalSize:{OriginalSize}")]
    public class ImageData
    {
        /// <summary>
        /// The constructor is internal, so only this assembly creates instances. DataBytes keeps
        /// the caller's array, so later writes to that array show through here.
        /// </summary>
        internal ImageData(string imagePath, ImageSize originalSize, byte[] dataBytes, string hash)
        {
            ImagePath = imagePath;
            OriginalSize = originalSize;
            DataBytes = dataBytes;
            Hash = hash;
        }

        public string ImagePath { get; }

        internal ImageSize OriginalSize { get; }

        public byte[] DataBytes { get; }

        public string Hash { get; }
    }
}
