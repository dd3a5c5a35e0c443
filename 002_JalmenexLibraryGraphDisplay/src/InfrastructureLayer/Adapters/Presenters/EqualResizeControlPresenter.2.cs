using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;


namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Presenters;


/// <summary>
/// Базовый презентер для контролов с равной стороной.
/// </summary>
public abstract class EqualResizeControlPresenter
{
    /// <summary>
    /// Реализация логики функции автомата равной стороны соответствующего контрола.
    /// </summary>
    private readonly IEqualResizeControlService _equalResizeControlService;

    /// <summary>
    /// Ширина контрола.
    /// </summary>
    private readonly BasePropertyElement _widthProperty;

    /// <summary>
    /// Высота контрола.
    /// </summary>
    private readonly BasePropertyElement _heightProperty;

    /// <summary>
    /// Координата контрола по оси абсцисс.
    /// </summary>
    private readonly BasePropertyElement _coordinateXProperty;
    
    /// <summary>
    /// Координата контрола по оси ординат.
    /// </summary>
    private readonly BasePropertyElement _coordinateYProperty;

    /// <summary>
    /// When false, width and height changes are passed through untouched and the other side is not
    /// adjusted.
    /// </summary>
    protected abstract bool IsAutoSized { get; }
    
    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="model">Информация об элементах контрола из его редактора.</param>
    /// <param name="equalResizeControlService">Реализация логики функции автомата равной стороны соответствующего контрола.</param>
    internal EqualResizeControlPresenter(VisualControlModel model, IEqualResizeControlService equalResizeControlService)
    {
        _equalResizeControlService = equalResizeControlService;
        _widthProperty = model.GetProperty("Width");
        _heightProperty = model.GetProperty("Height");
        _coordinateXProperty = model.GetProperty("CoordinateX");
        _coordinateYProperty = model.GetProperty("CoordinateY");
        CollapseInnerProperties(model);
    }

    /// <summary>
    /// Width drives height: the changed side is passed first so the service sizes the other side
    /// from it.
    /// </summary>
    internal void OnWidthValueChanged(object sender, PropertyValueEventArgs e)
    {
        HandleSizeChanged(_widthProperty, _heightProperty);
    }

    /// <summary>
    /// Mirror of the width handler, with height as the driving side.
    /// </summary>
    internal void OnHeightValueChanged(object sender, PropertyValueEventArgs e)
    {
        HandleSizeChanged(_heightProperty, _widthProperty);
    }

    private void HandleSizeChanged(BasePropertyElement changedSide, BasePropertyElement dependedSide)
    {
        if (!IsAutoSized)
        {
            return;
        }

        _equalResizeControlService.AutoSize(
            changedSide, dependedSide, _coordinateXProperty, _coordinateYProperty);
    }

    /// <summary>
    /// Hook for derived presenters to hide properties; it runs at the end of the base constructor,
    /// before the derived constructor body, so it must not rely on derived fields.
    /// </summary>
    protected virtual void CollapseInnerProperties(VisualControlModel model)
    {
    }
}
