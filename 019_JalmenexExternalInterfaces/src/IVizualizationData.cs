/*
 * Gives access to the container component that holds the screens.
 */
namespace Jalmenex.ExternalInterfaces
{
    public interface IVizualizationData
    {
        IContainerData GetContainerScreens();
    }
}
