/*
 * Contract that reads and writes a whole container file as one byte array.
 */
namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters
{
    public interface IVisualizationContainerFileService
    {
        byte[] ReadFromFile();
        void WriteToFile(byte[] data);
    }
}
