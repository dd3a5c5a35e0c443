/*
 * Loads and saves description items as one block through the visualization container file service,
 * with the serializer converting between bytes and items.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jalmenex.BinaryVisualizationFormat.Application;
using Jalmenex.DeviceContainersVer2;
using Jalmenex.DeviceContainersVer2.Services;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters
{
    public sealed class DescriptionItemRepository : IDescriptionItemRepository
    {
        private readonly IVisualizationContainerFileService _visualizationContainerService;
        private readonly IDescriptionItemSerializer _descriptionItemSerializer;

        public DescriptionItemRepository(IVisualizationContainerFileService visualizationContainerService, IDescriptionItemSerializer descriptionItemSerializer)
        {
            _visualizationContainerService = visualizationContainerService ?? throw new ArgumentNullException(nameof(visualizationContainerService));
            _descriptionItemSerializer = descriptionItemSerializer;
        }

        /// <summary>
        /// The whole container file is read into memory and wrapped in a stream, which is disposed
        /// when the method returns.
        /// </summary>
        public IEnumerable<DescriptionItem> LoadFromTemplateIfExist()
        {
            using var src = new MemoryStream(_visualizationContainerService.ReadFromFile());
            return _descriptionItemSerializer.Deserialize(src);
        }

        public void Store(IEnumerable<DescriptionItem> descriptionItems)
        {
            // The serialized items are gathered into an array so the file service receives one
            // complete buffer.
            _visualizationContainerService.WriteToFile(_descriptionItemSerializer.Serialize(descriptionItems).ToArray());
        }
    }
}
