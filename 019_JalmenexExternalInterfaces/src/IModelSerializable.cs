/*
 * Renders the implementing model as a single string.
 */
namespace Jalmenex.ExternalInterfaces;
public interface IModelSerializable
{
    string Serialize();
}
