/*
 * An immutable record that pairs an integer address and a name with a byte sequence. The
 * constructor rejects a null name or null data and accepts any address.
 */
using System;
using System.Collections.Generic;

namespace Jalmenex.Visualization.Entities.ContainersVer2
{
    public sealed class ResourceRecord
    {
        public ResourceRecord(int address,
            [JetBrains.Annotations.NotNull]
            string name,
            [JetBrains.Annotations.NotNull]
            IEnumerable<byte> data)
        {
            Address = address;
            Name = name ?? throw new ArgumentNullException(nameof(name));
            // The sequence is kept as passed, so if it is a lazy enumerable it is evaluated again
            // each time Data is read.
            Data = data ?? throw new ArgumentNullException(nameof(data));
        }

        public int Address { get; }
        [JetBrains.Annotations.NotNull]
        public string Name { get; }
        [JetBrains.Annotations.NotNull]
        public IEnumerable<byte> Data { get; }
    }
}
