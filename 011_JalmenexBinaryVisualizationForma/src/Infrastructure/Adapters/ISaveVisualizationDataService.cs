/*
 * Contract for writing visualization data to a file path, as raw bytes or as text.
 */
namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters
{
    public interface ISaveVisualizationDataService
    {
        void SaveDataInBinFormat(string filePath, byte[] data);

        void SaveDataInTextFormat(string filePath, string data);
    }
}
