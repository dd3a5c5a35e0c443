/*
 * Builds the resource blob that holds visualization images and returns a short reference for each
 * image. A reference is a zero byte followed by the image's four-byte start offset in
 * ResourceFile. Images already present in the shared resource dictionary are appended once and
 * afterwards answered from a cache. New bitmaps are encoded as PNG, wrapped in a small header,
 * appended, and also recorded in the shared dictionary.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters
{
    using GraphicInterfaces;

    internal class VisualizationResourcesRepository
    {
        /// <summary>
        /// Supplied by the caller and also written to, so records added here are visible through
        /// the caller's dictionary.
        /// </summary>
        private readonly Dictionary<Guid, byte[]> _usedResourcesDictionary;
        private readonly Dictionary<Guid, byte[]> _usedImagesReferences = new Dictionary<Guid, byte[]>();

        public List<byte> ResourceFile { get; } = new List<byte>();

        public VisualizationResourcesRepository(Dictionary<Guid, byte[]> usedResourcesDictionary)
             => _usedResourcesDictionary = usedResourcesDictionary ?? throw new ArgumentNullException(nameof(usedResourcesDictionary));
        

        public IEnumerable<byte> ConvertImage(Bitmap image, System.Guid imageGuid)
        {
            // Three outcomes: a Guid known to both tables returns the cached reference; a Guid
            // known only to the resource table is appended once; a Guid with a reference but no
            // resource throws.
            if (_usedResourcesDictionary.ContainsKey(imageGuid) || _usedImagesReferences.ContainsKey(imageGuid))
            {
                if (_usedResourcesDictionary.ContainsKey(imageGuid) && _usedImagesReferences.ContainsKey(imageGuid))
                {
                    return _usedImagesReferences[imageGuid];
                }
                else if (_usedResourcesDictionary.ContainsKey(imageGuid) && !_usedImagesReferences.ContainsKey(imageGuid))
                {
                    // The offset is taken before appending, so it points at the first byte of this
                    // record.
                    var insertIndex = ResourceFile.Count;
                    var imageBytesData = _usedResourcesDictionary[imageGuid];
                    ResourceFile.AddRange(imageBytesData);

                    var newReference = new List<byte>() { 0 };
                    newReference.AddRange(BitConverter.GetBytes(insertIndex));
                    _usedImagesReferences.Add(imageGuid, newReference.ToArray());

                    return newReference.ToArray();
                }

                throw new InvalidOperationException(Properties.Resources.ResourceError);
            }

            // The image is round-tripped through a temporary PNG file to get its encoded bytes.
            var tempRandomFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            try
            {
                image.Save(tempRandomFile, ImageFormat.Png);

                var fileStream = File.OpenRead(tempRandomFile);
                var result = new byte[fileStream.Length];
                fileStream.Read(result, 0, (int)fileStream.Length);
                fileStream.Close();

                var i = ResourceFile.Count;

                var width = (ushort)image.Width;
                var height = (ushort)image.Height;

                // The record is a four-byte length (PNG size + 6), the bytes 1 and 3, then ushort
                // width and height, then the PNG. For example, a 1000-byte PNG gives a length
                // field of 1006 and a 1010-byte record.
                var tempTestData = new List<byte>(BitConverter.GetBytes(result.Length + 6))
                {
                    1, 3
                };
                tempTestData.AddRange(BitConverter.GetBytes(width));
                tempTestData.AddRange(BitConverter.GetBytes(height));
                tempTestData.AddRange(result);

                ResourceFile.AddRange(tempTestData);

                var reference = new List<byte>() { 0 };
                reference.AddRange(BitConverter.GetBytes(i));
                _usedImagesReferences.Add(imageGuid, reference.ToArray());

                // Storing the record here makes a later call with the same Guid take the cached
                // branch.
                _usedResourcesDictionary.Add(imageGuid, tempTestData.ToArray());

                return reference.ToArray();
            }
            finally
            {
                // The temporary file is deleted even if saving or reading throws.
                File.Delete(tempRandomFile);
            }
        }
    }
}
