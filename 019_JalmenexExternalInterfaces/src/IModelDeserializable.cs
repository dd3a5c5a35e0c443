/*
 * Turns a string back into a model; T can be covariant because it only appears as the return type.
 */
namespace Jalmenex.ExternalInterfaces;
public interface IModelDeserializable<out T>
{
    T Deserialize(string data);
}
