/*
 * Packs device images into one image-collection node with one child node per image. Each child has
 * a single attribute holding a binary header followed by the picture converted to RGB565 pixels.
 * Ids come from a generator created for each call, and the image manager is cleared and then given
 * each image under its node id. The header has three fields: a packed size-and-format word, the
 * pixel data size and a zero pointer.
 */
using System;
using JalmenexFormatTreePacker;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using Jalmenex.BinaryVisualizationFormat.Application;
using Jalmenex.BinaryVisualizationFormat.Domain;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    public sealed class ImageCollectionFormatter : IObjectFormatter<IEnumerable<IDeviceImage>>
    {
        public ImageCollectionFormatter(
            IVisualizationTypesRepository visualizationTypesRepository,
            ImageConverter imageConverter,
            IDeviceImageManager deviceImageManager)
        {
            _visualizationTypesRepository =
                visualizationTypesRepository ?? throw new ArgumentNullException(nameof(visualizationTypesRepository));
            _imageConverter = imageConverter ?? throw new ArgumentNullException(nameof(imageConverter));
            _deviceImageManager = deviceImageManager ?? throw new ArgumentNullException(nameof(deviceImageManager));
        }

        public FormatObject MakeFormattedObject(IEnumerable<IDeviceImage> images)
        {
            // Clearing first means that afterwards the manager maps only this call's images to
            // ids.
            _deviceImageManager.Clear();

            // Created per call, so ids here come from a generator not shared with other
            // formatters; the collection id is taken after every image's id.
            var idGenerator = new IdGenerator(0, 65535);
            var imagesCollectionChildren = images.Select(item => CreateImageFormatObject(item, idGenerator)).ToList();
            
            var imageCollectionTypeId = _visualizationTypesRepository.GetObjectTypeId("ImageCollection");
            var imageCollectionId = idGenerator.GetNextId();

            return new FormatObject(
                imagesCollectionChildren,
                new List<FormatAttribute>(),
                imageCollectionTypeId,
                imageCollectionId);
        }

        private FormatObject CreateImageFormatObject(IDeviceImage image, IIdGenerator idGenerator)
        {
            var imageAttribute = CreateImageFormatAttribute(image);
            
            var imageTypeId = _visualizationTypesRepository.GetObjectTypeId("Image");
            var imageId = idGenerator.GetNextId();

            // The manager records the same id the node is given, which links the image to its
            // node.
            _deviceImageManager.AddDeviceImage(image, imageId);
            
            return new FormatObject(
                new List<FormatObject>(),
                new List<FormatAttribute> {imageAttribute},
                imageTypeId,
                imageId);
        }
        
        private FormatAttribute CreateImageFormatAttribute(IDeviceImage image)
        {
            var typeId = _visualizationTypesRepository.GetAttributeTypeId("Image", "Header");
            var typeValue = AttributeFormatter.GetValueTypeBinary(typeof(IDeviceImage));
            var data = new List<byte>();
            
            data.AddRange(CreateImageHeader(image));

            // The encoded image bytes are decoded with System.Drawing; both the stream and the
            // bitmap are disposed when the method returns.
            using var inputStream = new MemoryStream(image.ImageData);
            using var photo = new Bitmap(inputStream);
            
            // Converted at the image's declared Width and Height, the same values the header
            // already describes.
            var rgb565ImageData = _imageConverter.ConvertToRgb565(photo, image.Width, image.Height);
            data.AddRange(rgb565ImageData);

            return new FormatAttribute(typeId, typeValue, data.ToArray());
        }

        private static IEnumerable<byte> CreateImageHeader(IDeviceImage image)
        {
            var data = new List<byte>();
            data.AddRange(CreateHeaderField(image));
            data.AddRange(CreateSizeField(image));
            data.AddRange(CreatePointerField());

            return data;
        }

        /// <summary>
        /// Header word layout, from the low bit up: 5 bits of color format, 3 empty, 2 reserved, 11
        /// of width, 11 of height.
        /// </summary>
        private const uint DeviceColorFormat = 4;
        private const int InHeaderImageSizeBitsCount = 11;
        private const int InHeaderReservedBitsCount = 2;
        private const int InHeaderEmptyBitsCount = 3;
        private const int InHeaderColorFormatBitsCount = 5;

        /// <summary>
        /// Because + binds tighter than &lt;&lt;, the width is added to the shifted height before
        /// the shifts of 2, 3 and 5 bits. For example, width 100 and height 50 give ((50 &lt;&lt;
        /// 11) + 100) &lt;&lt; 10 = 104960000, plus 4 = 104960004. A width above 2047 spills into
        /// the height bits.
        /// </summary>
        private static IEnumerable<byte> CreateHeaderField(IDeviceImage image) =>
            BitConverter.GetBytes((uint) ((((image.Height << InHeaderImageSizeBitsCount) + image.Width
                                                                               << InHeaderReservedBitsCount
                                                                               << InHeaderEmptyBitsCount
                                                                               << InHeaderColorFormatBitsCount)
                                                                               + DeviceColorFormat)));

        /// <summary>
        /// Two bytes per pixel; an image of 100 by 50 gives 10000.
        /// </summary>
        private static IEnumerable<byte> CreateSizeField(IDeviceImage image) => 
            BitConverter.GetBytes(image.Height * image.Width * 2);

        /// <summary>
        /// The int literal 0 gives four zero bytes.
        /// </summary>
        private static IEnumerable<byte> CreatePointerField() => BitConverter.GetBytes(0);
                                                                                                      
        private readonly IDeviceImageManager _deviceImageManager;
        private readonly ImageConverter _imageConverter;
        private readonly IVisualizationTypesRepository _visualizationTypesRepository;
    }
}
