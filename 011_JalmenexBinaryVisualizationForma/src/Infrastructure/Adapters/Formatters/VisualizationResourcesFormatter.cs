/*
 * Builds a FormatObject tree holding every device image from the repository. The tree is wrapped
 * in the same Visualization root type and version attribute that VisualizationFormatter uses.
 */
using JalmenexFormatTreePacker;
using Jalmenex.BinaryVisualizationFormat.Application;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.GraphicInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    public sealed class VisualizationResourcesFormatter : IVisualizationResourcesFormatter
    {
        private readonly IObjectFormatter<IEnumerable<IDeviceImage>> _imageFormatter;
        private readonly IVisualizationTypesRepository _visualizationTypesRepository;
        private readonly IDeviceImageRepository _deviceImageRepository;

        public VisualizationResourcesFormatter(IObjectFormatter<IEnumerable<IDeviceImage>> imageFormatter,
            IVisualizationTypesRepository visualizationTypesRepository, IDeviceImageRepository deviceImageRepository)
        {
            _imageFormatter = imageFormatter ?? throw new ArgumentNullException(nameof(imageFormatter));
            _visualizationTypesRepository = visualizationTypesRepository ?? throw new ArgumentNullException(nameof(visualizationTypesRepository));
            _deviceImageRepository = deviceImageRepository ?? throw new ArgumentNullException(nameof(deviceImageRepository));
        }
        public FormatObject MakeFormattedObject()
        {
            // A fresh generator used for a single id, so the root id is always 1; the image
            // formatter does not receive this generator.
            var idGenerator = new IdGenerator(0, 65535);
            // All images are loaded into an array before formatting. The root always has exactly
            // one child, the image formatter's result, even when there are no images.
            var images = _deviceImageRepository.LoadAll().ToArray();

            var formattedImages = _imageFormatter.MakeFormattedObject(images);

            var attribute = new FormatAttribute(_visualizationTypesRepository.GetAttributeTypeId("Visualization", "Version"),
                25, new byte[] { 1 });

            return new FormatObject(new List<FormatObject>{formattedImages}, new List<FormatAttribute>{attribute},
                _visualizationTypesRepository.GetObjectTypeId("Visualization"), idGenerator.GetNextId());
        }
    }
}
