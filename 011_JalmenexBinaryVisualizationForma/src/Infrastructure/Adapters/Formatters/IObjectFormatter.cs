/*
 * Generic contract that turns one reference-type value into a FormatObject; T is contravariant, so
 * a formatter for a base type also serves derived types.
 */
using JalmenexFormatTreePacker;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    public interface IObjectFormatter<in T>
        where T: class
    {
        FormatObject MakeFormattedObject(T valueToFormat);
    }
}
