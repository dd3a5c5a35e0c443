using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.CommandArguments;

/// <summary>
///     Класс, содержащий информацию о координатах точки
/// </summary>
public class ChangePointCoordinatesArguments
{
    /// <summary>
    ///     Конструктор <see cref="ChangePointCoordinatesArguments" />
    /// </summary>
    /// <param name="pointIndex">Индекс точки</param>
    /// <param name="newCoordinates">Новые координаты точки</param>
    public ChangePointCoordinatesArguments(int pointIndex, Point newCoordinates)
    {
        // The index is stored as given, with no range check.
        PointIndex = pointIndex;
        // The point given as new coordinates is exposed unchanged through CoordinatesDelta.
        CoordinatesDelta = newCoordinates;
    }

    #region Properties

    /// <summary>
    ///     Получает индекс точки
    /// </summary>
    public int PointIndex { get; }

    /// <summary>
    ///     Получает новые координаты точки
    /// </summary>
    public Point CoordinatesDelta { get; }

    #endregion
}
