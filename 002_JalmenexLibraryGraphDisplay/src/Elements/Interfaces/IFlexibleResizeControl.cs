/*
 * Exposes a control's minimum model width and height, whether it resizes proportionally, and a
 * parameterless call used during resizing.
 */
namespace Jalmenex.LibraryGraphDisplay.Elements.Interfaces
{
    public interface IFlexibleResizeControl
    {
        bool ShouldResizeProportionally { get; }

        double ModelMinWidth { get; }

        double ModelMinHeight { get; }

        void UpdateOnResizing();
    }
}
