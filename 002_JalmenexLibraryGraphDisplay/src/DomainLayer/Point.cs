using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer;

/// <summary>
/// A point of a line or polygon whose coordinates the editor and the property grid change in place;
/// subscribers hear of each change. The device build writes them as <see cref="ICoordinate"/>.
/// </summary>
[Serializable]
public class Point : ICoordinate
{
    private double _x;
    private double _y;

    [field: NonSerialized]
    private event EventHandler CoordinatesChanged;

    public Point(double x, double y)
    {
        _x = x;
        _y = y;
    }

    public double X
    {
        get => _x;
        set { _x = value; CoordinatesChanged?.Invoke(this, EventArgs.Empty); }
    }

    public double Y
    {
        get => _y;
        set { _y = value; CoordinatesChanged?.Invoke(this, EventArgs.Empty); }
    }

    public void SubscribeOnCoordinatesChanged(EventHandler handler) => CoordinatesChanged += handler;

    public void UnsubscribeOnCoordinatesChanged(EventHandler handler) => CoordinatesChanged -= handler;
}
