/*
 * Packs device images into one collection object. Each child carries a single attribute: a 12-byte
 * header followed by the pixels converted to RGB565 at the image's width and height. Every image
 * is registered with the device image manager under its child's id. Those ids come from a
 * generator created fresh on each call.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using Jalmenex.BinaryVisualizationFormat.Application;
using JalmenexFormatTreePacker;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
	public sealed class ImageCollectionFormatter : IObjectFormatter<IEnumerable<IDeviceImage>>
	{
		public ImageCollectionFormatter
		(
			IVisualizationTypesRepository visualizationTypesRepository,
			ImageConverter imageConverter,
			IDeviceImageManager deviceImageManager
		)
		{
			_visualizationTypesRepository = visualizationTypesRepository ??
			                                throw new ArgumentNullException(nameof(visualizationTypesRepository));
			_imageConverter = imageConverter ?? throw new ArgumentNullException(nameof(imageConverter));
			_deviceImageManager =
				deviceImageManager ?? throw new ArgumentNullException(nameof(deviceImageManager));
		}

		public FormatObject MakeFormattedObject(IEnumerable<IDeviceImage> images)
		{
			// The manager is cleared before any image is registered, so each call starts its
			// registrations anew.
			_deviceImageManager.Clear();
            
			// A new generator per call means ids here do not depend on ids drawn by other
			// formatters.
			var generator = new IdGenerator(0, 65535);
			// ToList formats and registers every image before the collection's own id is drawn
			// from the same generator.
			var formattedImages = images
				.Select(item => CreateImageFormatObject(item, generator))
				.ToList();
			var typeId = _visualizationTypesRepository.GetObjectTypeId("ImageCollection");
			var id = generator.GetNextId() ;
			
			var result = new FormatObject
			(
				formattedImages,
				new List<FormatAttribute>(),
				typeId,
				id  
			);
			
			return result;
		}

		private FormatObject CreateImageFormatObject(IDeviceImage image, IIdGenerator idGenerator)
		{
			var formattedImageAttribute = CreateImageFormatAttribute(image);
            var typeId = _visualizationTypesRepository.GetObjectTypeId("Image");
			var id = idGenerator.GetNextId();
			_deviceImageManager.AddDeviceImage(image, id);
			var result = new FormatObject
			(
				new List<FormatObject>(),
				new List<FormatAttribute>
				{
					formattedImageAttribute
				},
				typeId,
				id
			);

			return result;
		}

		private FormatAttribute CreateImageFormatAttribute(IDeviceImage image)
		{
			var attributeId = _visualizationTypesRepository.GetAttributeTypeId
			(
				"Image",
				"Header"
			);
			var formatId = AttributeFormatter.GetValueTypeBinary(typeof(IDeviceImage));

			var dataBytes = new List<byte>();
			dataBytes.AddRange(CreateImageHeader(image));
			// Bitmap reads from the stream, so the stream stays open until the conversion
			// finishes; both are disposed after the attribute is built.
			using (var memoryStream = new MemoryStream(image.ImageData))
			{
				using (var bitmap = new Bitmap(memoryStream))
				{
					dataBytes.AddRange(_imageConverter.ConvertToRgb565(bitmap, image.Width, image.Height));
					
					return new FormatAttribute
					(
						attributeId,
						formatId,
						dataBytes.ToArray()
					);
				}
			}
		}

		/// <summary>
		/// The header is a 4-byte packed size and format word, a 4-byte pixel data length and a
		/// 4-byte zero, 12 bytes in all, in BitConverter's byte order.
		/// </summary>
		private static IEnumerable<byte> CreateImageHeader(IDeviceImage image)
		{
			var headerArray = new List<byte>();
			headerArray.AddRange(CreateHeaderField(image));
			headerArray.AddRange(CreateSizeField(image));
			headerArray.AddRange(CreatePointerField());
			return headerArray;
		}

		private static IEnumerable<byte> CreateHeaderField(IDeviceImage image)
		{
			// Height is shifted left 11 bits and Width is added. The sum is shifted a further
			// 2+3+5 = 10 bits and the format value 4 is added, all in int before the uint cast. A
			// 32 by 64 image gives ((32 << 11) + 64) << 10 = 67174400, plus 4 is 67174404.
			return BitConverter.GetBytes
			(
				(uint)((((image.Height << InHeaderImageSizeBitsCount) + image.Width) <<
				InHeaderReservedBitsCount << InHeaderEmptyBitsCount <<
				InHeaderColorFormatBitsCount) + DeviceColorFormat)
			);
		}

		private static IEnumerable<byte> CreateSizeField(IDeviceImage image)
		{
			// Two bytes per pixel, so a 32 by 64 image gives 4096.
			return BitConverter.GetBytes(image.Height * image.Width * 2);
		}

		private static IEnumerable<byte> CreatePointerField()
		{
			return BitConverter.GetBytes(0);
		}

		private readonly IVisualizationTypesRepository _visualizationTypesRepository;
		private readonly IDeviceImageManager _deviceImageManager;
		private readonly ImageConverter _imageConverter;
		private const uint DeviceColorFormat = 4;
		private const int InHeaderImageSizeBitsCount = 11;
		private const int InHeaderReservedBitsCount = 2;
		private const int InHeaderEmptyBitsCount = 3;
		private const int InHeaderColorFormatBitsCount = 5;
	}
}
