/*
 * Contract that returns a domain-layer Point computed from a control's position and its size.
 */
using Jalmenex.LibraryGraphDisplay.DomainLayer;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    public interface ICalculateControlCenterService
    {
        Point Calculate(double x, double y, double width, double height);
    }
}
