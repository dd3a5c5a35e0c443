/*
 * Keeps a list of description items in a binary container file under the bin folder, alongside a
 * template copy. Loading reads the template if it exists and otherwise the live container. Storing
 * first copies the live container to the template when no template exists yet, then overwrites the
 * live container. Both paths come from the formatting configuration, relative to the bin folder.
 */
using Jalmenex.BinaryVisualizationFormat.Application;
using Jalmenex.DeviceContainersVer2.Services;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.DeviceContainersVer2;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure
{
    internal sealed class DescriptionItemRepository : IDescriptionItemRepository
    {        
        private readonly IDeviceFormattingConfiguration _configuration;
        private readonly string _binFolderPath;


        internal DescriptionItemRepository(IDeviceFormattingConfiguration deviceFormattingConfiguration, string binFolderPath)
        {
            _configuration = deviceFormattingConfiguration;
            _binFolderPath = binFolderPath;
        }

        /// <summary>
        /// Once any Store has created the template, this returns the container contents from before
        /// that first Store, not the items stored later.
        /// </summary>
        public IEnumerable<DescriptionItem> LoadFromTemplateIfExist()
        {
            var pathContainerTemplate = Path.Combine(_binFolderPath, _configuration.VisualizationContainerTemplatePath);
            var decodedContainer = File.Exists(pathContainerTemplate) ? pathContainerTemplate : Path.Combine(_binFolderPath, _configuration.VisualizationContainerPath);
            using (var destinationMemoryStream = new MemoryStream(File.ReadAllBytes(decodedContainer)))
            {

              return  DescriptionItemSerializer.Deserialze(destinationMemoryStream);
            }
        }

        public void Store(IEnumerable<DescriptionItem> descriptionItems)
        {
            var path = Path.Combine(_binFolderPath, _configuration.VisualizationContainerPath);
            var pathContainerTemplate = Path.Combine(_binFolderPath, _configuration.VisualizationContainerTemplatePath);
            // This check keeps the first snapshot: later stores never replace the template. If the
            // live container is missing here, File.Copy throws and nothing is written.
            if (!File.Exists(pathContainerTemplate))
                File.Copy(path, pathContainerTemplate, true);           
            File.WriteAllBytes(path, DescriptionItemSerializer.Serialize(descriptionItems).ToArray());
        }
    }
}
