namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization
{
    /// <summary>
    /// Serialized StyleProperty Descriminator, the numbers the style property store models write (Do not remove or modify existent values)
    /// </summary>
    internal enum StylePropertyDiscriminator
    {
        Boolean = 0,

        Color = 1,

        Long = 2,

        Enum = 3,
    }
}
