/*
 * Writes visualization output to disk, raw bytes for the binary file and a string for the text
 * dump, replacing any existing file at the path.
 */
using System.IO;
using Jalmenex.BinaryVisualizationFormat.Application;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Details
{
    public class SaveVisualizationDataService : ISaveVisualizationDataService
    {
        public void SaveDataInBinFormat(string filePath, byte[] data)
        {
            File.WriteAllBytes(filePath, data);
        }

        public void SaveDataInTextFormat(string filePath, string data)
        {
            File.WriteAllText(filePath, data);
        }
    }
}
