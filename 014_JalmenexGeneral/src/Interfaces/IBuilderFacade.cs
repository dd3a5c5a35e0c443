namespace Jalmenex.General.Interfaces
{
    /// <summary>
    /// Sets the visual root and reserves RAM blocks of a given size in bytes or units, in separate
    /// pools.
    /// </summary>
    public interface IBuilderFacade
    { 
        void SetVisualRoot(IVisualObject visualObject);

        void ReserveRamMemoryBlock(int size);

        void ReserveSystemRamMemoryBlock(int size);

        void ReserveVisualizationRamMemoryBlock(int size);

        /// <summary>
        /// ROM for a graphic display's screens and for its resources (016); a builder without them throws NotSupportedException.
        /// </summary>
        void ReserveRomMemoryBlock(int size);

        void ReserveVisualizationResourcesRomMemoryBlock(int size);

    }
}
