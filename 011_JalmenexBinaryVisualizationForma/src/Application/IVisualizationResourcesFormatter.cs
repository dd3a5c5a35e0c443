/*
 * Contract that builds a formatted object for visualization resources from no input arguments.
 */
using JalmenexFormatTreePacker;

namespace Jalmenex.BinaryVisualizationFormat.Application
{
    public interface IVisualizationResourcesFormatter
    {
        FormatObject MakeFormattedObject();
    }
}
