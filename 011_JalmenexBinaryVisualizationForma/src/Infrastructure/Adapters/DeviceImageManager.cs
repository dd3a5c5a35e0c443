/*
 * Remembers which image id was given to each device image, keyed by the image's hash, and returns
 * null for hashes it has not seen.
 */
using System.Collections.Generic;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters
{
    public sealed class DeviceImageManager : IDeviceImageManager
    {
        private readonly Dictionary<string, ushort> _identifiers;

        public DeviceImageManager() => _identifiers = new Dictionary<string, ushort>();
        /// <summary>
        /// Dictionary.Add throws if the same hash is registered twice without calling Clear first.
        /// </summary>
        public void AddDeviceImage(IDeviceImage image, ushort imageId) => _identifiers.Add(image.Hash, imageId);
        public ushort? GetImageId(string imageHash) => _identifiers.TryGetValue(imageHash, out var imageId) ? imageId : null;
        public void Clear() => _identifiers.Clear();
    }
}
