/*
 * Contract resolving object names and attribute names to byte type ids.
 */
namespace Jalmenex.BinaryVisualizationFormat.Domain
{
    public interface IVisualizationTypesRepository
    {
        byte GetObjectTypeId(string objectName);
        byte GetAttributeTypeId(string objectName, string attributeName);
        /// <summary>
        /// Try-style lookup that returns whether the id exists and passes it out through the out
        /// parameter.
        /// </summary>
        bool CanGetAttributeTypeId(string objectName, string attributeName, out byte id);
    }
}
