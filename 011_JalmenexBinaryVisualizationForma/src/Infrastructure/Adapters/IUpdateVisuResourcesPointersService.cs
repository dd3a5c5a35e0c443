/*
 * Contract that updates image pointers inside serialized visualization resources, using the
 * resources file's uint address.
 */
namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters
{
    public interface IUpdateVisuResourcesPointersService
    {
        void UpdateImagePointers(byte[] serializedVisuResources, uint visuResourcesFileAddress);
    }
}
