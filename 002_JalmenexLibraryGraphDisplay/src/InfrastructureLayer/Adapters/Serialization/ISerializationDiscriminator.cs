/*
 * Lets a serializable type report its discriminator as a plain integer.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization
{
    internal interface ISerializationDiscriminator
    {
        int Discriminator { get; }
    }
}
