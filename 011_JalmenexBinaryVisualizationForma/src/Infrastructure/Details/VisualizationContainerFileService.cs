/*
 * Reads and writes the visualization container file under a bin folder and keeps a template copy
 * of it. The first write copies the current container to the template path before overwriting it.
 * Reads prefer that template, so later reads return the container as it was before the first
 * write, not the last bytes written.
 */
using System.IO;
using Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Details
{
    public class VisualizationContainerFileService : IVisualizationContainerFileService
    {
        private readonly string _binFolderPath;
        private readonly IDeviceFormattingConfiguration _configuration;

        public VisualizationContainerFileService(IDeviceFormattingConfiguration configuration, string binFolderPath)
        {
            _configuration = configuration;
            _binFolderPath = binFolderPath;
        }

        public byte[] ReadFromFile()
        {
            var templatePath = Path.Combine(_binFolderPath, _configuration.VisualizationContainerTemplatePath);
            var fileToRead = File.Exists(templatePath)
                ? templatePath
                : Path.Combine(_binFolderPath, _configuration.VisualizationContainerPath);
            return File.ReadAllBytes(fileToRead);
        }

        public void WriteToFile(byte[] data)
        {
            var path = Path.Combine(_binFolderPath, _configuration.VisualizationContainerPath);
            var templatePath = Path.Combine(_binFolderPath, _configuration.VisualizationContainerTemplatePath);
            if (!File.Exists(templatePath))
            {
                // If the container file is also missing, this copy throws FileNotFoundException
                // and nothing is written.
                File.Copy(path, templatePath, true);
            }

            File.WriteAllBytes(path, data);
        }
    }
}
