namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization
{
    /// <summary>
    /// Serialized ResourceType Descriminator (Do not remove or modify existent values)
    /// </summary>
    internal enum ResourceTypeDiscriminator
    {
        /// <summary>
        /// Persisted numbers; Image is the only resource kind at present.
        /// </summary>
        None = 0,

        Image = 1,
    }
}
