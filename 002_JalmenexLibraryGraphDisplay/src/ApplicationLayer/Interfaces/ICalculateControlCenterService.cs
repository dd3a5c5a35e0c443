/*
 * Computes a control's center point from its position and size, all given as doubles.
 */
using Jalmenex.LibraryGraphDisplay.DomainLayer;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    public interface ICalculateControlCenterService
    {
        Point Calculate(double x, double y, double width, double height);
    }
}
