/*
 * Exposes settable per-edge delta values and a read-only Rect for the control's position area.
 */
using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;

public interface IRotatableControl
{
    double TopEdgeDelta { get; set; }
    double RightEdgeDelta { get; set; }
    double BottomEdgeDelta { get; set; }
    double LeftEdgeDelta { get; set; }

    Rect PositionAreaDimension { get; }
}
