/*
 * Holds the item about to be selected, fixed at construction, and a settable Canceled flag that
 * starts false.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.CommandArguments;

internal sealed class SelectionChangingEventArgs
{
    #region Constructor

    public SelectionChangingEventArgs(object selectingItem)
    {
        SelectingItem = selectingItem;
    }

    #endregion

    #region Properties

    public object SelectingItem { get; }

    public bool Canceled { get; set; }

    #endregion
}
