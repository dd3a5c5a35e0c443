using System;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    /// <summary>
    /// The representation of the image that is stored
    /// in the database, is used for serialization
    /// </summary>
    [Serializable]
    public sealed class PersistenceImage
    {
        /// <summary> Image file width </summary>
        public int Width { get; init; }
        /// <summary> Image file height </summary>
        public int Height { get; init; }
        /// <summary>
        /// List of Control Guids which the image linked to
        /// </summary>
        [Obsolete]
        public HashSet<Guid> Ids { get; set; } = new ();
        /// <summary> The array of bytes of the image </summary>
        public byte[] Image { get; set; } = Array.Empty<byte>();
        /// <summary> Image file path </summary>
        public string ImagePath { get; init; } = string.Empty;
        /// <summary> The image HashCode </summary>
        public string Hash { get; init; } = string.Empty;
    }
}
