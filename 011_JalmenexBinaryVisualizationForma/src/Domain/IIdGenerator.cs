/*
 * Contract that hands out ushort ids one at a time through GetNextId.
 */
namespace Jalmenex.BinaryVisualizationFormat.Domain
{
    public interface IIdGenerator
    {
        ushort GetNextId();
    }
}
