/*
 * Holds one point as double-precision X and Y coordinates.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels
{
    internal sealed class PointStoreModel
    {
        public double X { get; init; }
        public double Y { get; init; }
    }
}
