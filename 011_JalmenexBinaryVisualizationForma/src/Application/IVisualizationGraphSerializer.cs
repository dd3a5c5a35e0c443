/*
 * Contract that serializes a formatted visualization graph into a byte array.
 */
using JalmenexFormatTreePacker;

namespace Jalmenex.BinaryVisualizationFormat.Application
{
    public interface IVisualizationGraphSerializer
    {
        byte[] Serialize(FormatObject formattedVisualizationGraph);
    }
}
