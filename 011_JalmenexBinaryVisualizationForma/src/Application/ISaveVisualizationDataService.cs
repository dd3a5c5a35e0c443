/*
 * Contract for writing visualization output to a file path, either as raw bytes or as text.
 */
namespace Jalmenex.BinaryVisualizationFormat.Application
{
    public interface ISaveVisualizationDataService
    {
        void SaveDataInBinFormat(string filePath, byte[] data);
        void SaveDataInTextFormat(string filePath, string data);
    }
}
