using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization
{
    /// <summary>
    /// Serialized Action Descriminator (Do not remove or modify existent values)
    /// </summary>
    internal enum ActionDiscriminator
    {
        /// <summary>
        /// Numbers are written into saved data, so changing one would make existing files load as a
        /// different action.
        /// </summary>
        None = 0,

        Screen = 1,

        Variable = 2,
    }
}
