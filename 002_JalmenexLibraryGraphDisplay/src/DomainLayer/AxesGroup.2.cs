/*
 * Pairs an X axis and a Y axis as one group.
 */
using Jalmenex.GraphicInterfaces;

// ReSharper disable once CheckNamespace
namespace Jalmenex.LibraryGraphDisplay.DomainLayer;

[Serializable]
internal class AxesGroup : IAxesGroup
{
    public AxesGroup(Axis axisX, Axis axisY)
    {
        AxisX = axisX;
        AxisY = axisY;
    }

    public Axis AxisX { get; }
    public Axis AxisY { get; }

    public IEnumerable<IAxis> GetAxes()
    {
        // A new array is built on each call, with X first and then Y.
        return new Axis[] {AxisX, AxisY};
    }

    /// <summary>
    /// Reports true whatever the axes hold, so an AxesGroup never counts as empty.
    /// </summary>
    public bool IsNotEmpty()
    {
        return true;
    }
}
