/*
 * Contract that turns an IVisualizationRoot into a FormatVisualizationResult; the member is
 * internal because that result type is internal.
 */
using Jalmenex.BinaryVisualizationFormat.Application.BoundaryObjects;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.BinaryVisualizationFormat.Application
{
    public interface IVisualizationFormatter
    {
        internal FormatVisualizationResult MakeFormattedObject(IVisualizationRoot root);
    }
}
