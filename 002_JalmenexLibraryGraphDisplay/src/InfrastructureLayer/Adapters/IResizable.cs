/*
 * Adds resizing by coordinates, by a Rect or by width alone, plus syncing sizes back to the model.
 */
using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;

public interface IResizable : ISizable
{
    void Resize(double x, double y, double width, double height);
    void Resize(Rect rectangle);
    void ResizeWidth(double x, uint width);
    void UpdateModelSizes();
}
