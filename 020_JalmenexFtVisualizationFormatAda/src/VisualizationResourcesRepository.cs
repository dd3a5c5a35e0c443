/*
 * Builds the block of image records that follows the packed configuration, and gives formatters a
 * five-byte reference to each image: a zero byte, then the record's offset in that block. Records
 * are cached by guid in two maps: one holds record bytes and is supplied and updated by the
 * caller, the other holds references made in this instance. An image is therefore appended to the
 * block at most once per instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using Jalmenex.FtVisualizationFormatAdapter.Properties;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.FtVisualizationFormatAdapter
{
    class VisualizationResourcesRepository
    {
        public List<byte> ResourceFile { get; } = new List<byte>();
        private readonly Dictionary<Guid, byte[]> _usedResourcesDictionary;
        private readonly Dictionary<Guid, byte[]> _usedImagesReferences = new Dictionary<Guid, byte[]>();

        public VisualizationResourcesRepository(Dictionary<Guid, byte[]> usedResourcesDictionary)
        {
            _usedResourcesDictionary = usedResourcesDictionary ?? throw new ArgumentNullException(nameof(usedResourcesDictionary));
        }

        public IEnumerable<byte> ConvertImage(System.Drawing.Bitmap image, Guid imageGuid)
        {
            // Neither map knows the guid, so the bitmap is encoded as PNG through a temp file and
            // appended as a new record.
            if (!_usedResourcesDictionary.ContainsKey(imageGuid) && !_usedImagesReferences.ContainsKey(imageGuid))
            {
                var tmpPath = Path.GetTempFileName();
                var result = new List<byte>();
                try
                {
                    image.Save(tmpPath, ImageFormat.Png);
                    var stream = File.OpenRead(tmpPath);
                    var resPng = new byte[stream.Length];
                    stream.Read(resPng, 0, (int)stream.Length);
                    stream.Close();

                    var imageAddress = ResourceFile.Count;
                    // Sizes above 65535 are truncated by the cast.
                    var width = (System.UInt16)image.Width;
                    var height = (System.UInt16)image.Height;
                    
                    // Record layout: a 4-byte length counting everything after it, two fixed
                    // bytes, width and height as UInt16, then the PNG. A 100-byte PNG gives length
                    // 106 and a 110-byte record. Byte order is the machine's, as BitConverter
                    // writes it.
                    var resData = new List<byte>(BitConverter.GetBytes(resPng.Length + 6)){0x01, 0x03};
                    resData.AddRange(BitConverter.GetBytes(width));
                    resData.AddRange(BitConverter.GetBytes(height));
                    resData.AddRange(resPng);
                    ResourceFile.AddRange(resData);

                    var refData = new List<byte>{0};
                    refData.AddRange(BitConverter.GetBytes(imageAddress));
                    _usedImagesReferences.Add(imageGuid, refData.ToArray());
                    // Also stored in the caller's dictionary, so a later build can reuse the
                    // encoded record.
                    _usedResourcesDictionary.Add(imageGuid, resData.ToArray());
                    result = refData;
                }
                finally
                {
                    // The temp file is removed even if saving or reading fails; the exception then
                    // propagates.
                    File.Delete(tmpPath);
                }

                return result.ToArray();
            }

            // Already appended in this instance, so the same reference is returned and no bytes
            // are added.
            if (_usedResourcesDictionary.ContainsKey(imageGuid) && _usedImagesReferences.ContainsKey(imageGuid))
            {
                return _usedImagesReferences[imageGuid];
            }

            // The record is known from the caller's dictionary but not yet in this block, so it is
            // appended and a reference to its new offset is built.
            if (_usedResourcesDictionary.ContainsKey(imageGuid) && !_usedImagesReferences.ContainsKey(imageGuid))
            {
                var imageAddress = ResourceFile.Count;
                ResourceFile.AddRange(_usedResourcesDictionary[imageGuid]);
                var refData = new List<byte> { 0 };
                refData.AddRange(BitConverter.GetBytes(imageAddress));
                _usedImagesReferences.Add(imageGuid, refData.ToArray());
                return refData.ToArray();
            }
            // Reached only when a reference exists but the caller's dictionary no longer has the
            // record.
            throw new InvalidOperationException(Resources.ResourceError);
        }
    }
}
