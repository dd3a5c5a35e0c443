/*
 * Pairs a fixed selecting item with a settable Canceled flag that starts out false.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.CommandArguments;

internal sealed class SelectionChangingEventArgs
{
    public object SelectingItem { get; }
    public bool Canceled { get; set; }

    public SelectionChangingEventArgs(object selectingItem)
    {
        SelectingItem = selectingItem;
    }
}
