/*
 * Stored form of one image: its size, raw bytes, path and content hash. Bytes, path and hash
 * default to empty values and Ids to an empty set.
 */
using System;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    [Serializable]
    public sealed class PersistenceImage
    {
        public int Width { get; init; }

        public int Height { get; init; }

        /// <remarks>
        /// Устарело и отсталось для обратной совместимости.
        /// </remarks>
        [Obsolete]
        public HashSet<Guid> Ids { get; set; } = new();

        public byte[] Image { get; set; } = Array.Empty<byte>();

        public string ImagePath { get; init; } = String.Empty;

        public string Hash { get; init; } = String.Empty;
    }
}
