/*
 * Lets a holder of visualization resources release them and load them again.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;

public interface IManageVisualizationResources
{
    void DisposeResources();
    void ReloadResources();
}
