/*
 * Factories turn a ScreenDevice into a diagram shape; the screenshot factory places a
 * ScreenshotShape at the origin, 110 wide and ShapeHeight tall, passing its facade on.
 */
namespace Jalmenex.Visualization;

/// <summary>
/// Базовый класс для фабрик фигур отображаемых объектов
/// </summary>
public abstract class ScreenShapeBaseFactory
{
    #region Public methods

    internal abstract ScreenBaseShape Create(ScreenDevice screen);

    #endregion
}

/// <summary>
/// Фабрика графического представления отображаемого объекта
/// </summary>
sealed class ScreenshotShapeFactory : ScreenShapeBaseFactory
{
    /// <summary>
    /// Height of every shape this factory creates.
    /// </summary>
    internal const float ShapeHeight = 60;

    #region Class fields

    /// <summary>
    /// Given to each created shape's property object.
    /// </summary>
    private readonly IVisualizationFacade _visualFacade;

    #endregion

    #region Construct and destruct

    public ScreenshotShapeFactory(IVisualizationFacade visualFacade)
    {
        _visualFacade = visualFacade;
    }

    #endregion

    #region Public methods

    internal override ScreenBaseShape Create(ScreenDevice screen) => ScreenshotShape.FromScreenDevice(screen: screen, x: 0, y: 0, width: 110, height: ShapeHeight, visualFacade: this._visualFacade);

    #endregion
}
