using System.Windows;
using System.Windows.Media;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.GraphicStyles;

/// <summary>
/// This is a mutable theme. Every member is set in the constructor and can be reassigned later
/// through the public setters, including Id and Title.
/// </summary>
internal class GraphicTheme : ITheme, IReadOnlyTheme
{
    /// <summary>
    /// Инициализирует новый экземпляр класса <see cref="GraphicTheme"/>.
    /// </summary>
    /// <param name="screenBackgroundColor">Цвет фона формы.</param>
    /// <param name="controlBackgroundColor">Цвет фона контрола.</param>
    /// <param name="controlBorderColor">Цвет рамки контрола.</param>
    /// <param name="controlBackgroundReadonlyColor">Цвет фона контрола в состоянии только чтение.</param>
    /// <param name="controlBorderReadonlyColor">Цвет рамки контрола в состоянии только чтение.</param>
    /// <param name="foregroundColor">Цвет текста.</param>
    /// <param name="controlForegroundReadonlyColor">Цвет текста контрола в состоянии только чтение.</param>
    /// <param name="controlActiveColor">Цвет рамки и фона контрола при нажатии кнопки.</param>
    /// <param name="controlForegroundColor">Цвет текста элементов контрола.</param>
    /// <param name="controlSelectedBorderColor">Цвет выделенной границы контрола.</param>
    /// <param name="controlItemBackgroundColor">Цвет фона контрола.</param>
    /// <param name="controlItemReadonlyBackgroundColor">Цвет фона контрола в состоянии только чтение.</param>
    /// <param name="controlItemEditBackgroundColor">Цвет фона контрола в состоянии редактирования.</param>
    /// <param name="controlEditForegroundColor">Цвет текста контрола в состоянии редактирования.</param>
    /// <param name="controlFillColor">Цвет заливки контрола.</param>
    /// <param name="controlBorderWidth">Ширина границы контрола.</param>
    /// <param name="controlSelectedBorderWidth">Ширина выделенной границы контрола.</param>
    /// <param name="defaultFontSize">Размер шрифта по умолчанию.</param>
    /// <param name="horizontalTextAlignment">Горизонтальное положение текста.</param>
    /// <param name="padding">Внутренний интервал.</param>
    /// <param name="title">Название темы.</param>
    /// <param name="id">Идентификатор темы.</param>
    public GraphicTheme(
        System.Windows.Media.Color screenBackgroundColor,
        System.Windows.Media.Color controlBackgroundColor, 
        System.Windows.Media.Color controlBorderColor,
        System.Windows.Media.Color controlBackgroundReadonlyColor,  
        System.Windows.Media.Color controlBorderReadonlyColor, 
        System.Windows.Media.Color foregroundColor,
        System.Windows.Media.Color controlForegroundReadonlyColor,
        System.Windows.Media.Color controlActiveColor,
        System.Windows.Media.Color controlForegroundColor,
        System.Windows.Media.Color controlSelectedBorderColor,
        System.Windows.Media.Color controlItemBackgroundColor,
        System.Windows.Media.Color controlItemReadonlyBackgroundColor,
        System.Windows.Media.Color controlItemEditBackgroundColor,
        System.Windows.Media.Color controlEditForegroundColor,
        System.Windows.Media.Color controlFillColor,
        int controlBorderWidth,
        int controlSelectedBorderWidth,
        int defaultFontSize,
        HorizontalAlignment horizontalTextAlignment,
        int padding,
        string title,
        int id)
    {
        this.ScreenBackgroundColor = screenBackgroundColor;
        this.ControlBackgroundColor = controlBackgroundColor;
        this.ControlBorderColor = controlBorderColor;
        this.ControlBackgroundReadonlyColor = controlBackgroundReadonlyColor;
        this.ControlBorderReadonlyColor = controlBorderReadonlyColor;
        this.ForegroundColor = foregroundColor;
        this.ControlForegroundReadonlyColor = controlForegroundReadonlyColor;
        this.ControlActiveColor = controlActiveColor;
        this.ControlForegroundColor = controlForegroundColor;
        this.ControlSelectedBorderColor = controlSelectedBorderColor;
        this.ControlItemBackgroundColor = controlItemBackgroundColor;
        this.ControlItemReadonlyBackgroundColor = controlItemReadonlyBackgroundColor;
        this.ControlItemEditBackgroundColor = controlItemEditBackgroundColor;
        this.ControlEditForegroundColor = controlEditForegroundColor;
        this.ControlFillColor = controlFillColor;
        this.ControlBorderWidth = controlBorderWidth;
        this.ControlSelectedBorderWidth = controlSelectedBorderWidth;
        this.DefaultFontSize = defaultFontSize;
        this.HorizontalTextAlignment = horizontalTextAlignment;
        this.Padding = padding;
        // Title is assigned as given, and the constructor does not check it for null.
        this.Title = title;
        this.Id = id;
    }

    #region Реализация интерфейса IReadOnlyTheme

    /// <inheritdoc cref="IReadOnlyTheme.ScreenBackgroundColor"/>
    public System.Windows.Media.Color ScreenBackgroundColor { get; set; }

    /// <inheritdoc cref="IReadOnlyTheme.ControlBackgroundColor"/>
    public System.Windows.Media.Color ControlBackgroundColor { get; set; }

    /// <inheritdoc cref="IReadOnlyTheme.ControlBorderColor"/>
    public System.Windows.Media.Color ControlBorderColor { get; set; }

    /// <inheritdoc cref="IReadOnlyTheme.ControlBackgroundReadonlyColor"/>
    public System.Windows.Media.Color ControlBackgroundReadonlyColor { get; set; }

    /// <inheritdoc cref="IReadOnlyTheme.ControlBorderReadonlyColor"/>
    public System.Windows.Media.Color ControlBorderReadonlyColor { get; set; }

    /// <inheritdoc cref="IReadOnlyTheme.ForegroundColor"/>
    public System.Windows.Media.Color ForegroundColor { get; set; }

    /// <inheritdoc cref="IReadOnlyTheme.ControlForegroundReadonlyColor"/>
    public System.Windows.Media.Color ControlForegroundReadonlyColor { get; set; }

    /// <inheritdoc cref="IReadOnlyTheme.ControlActiveColor"/>
    public System.Windows.Media.Color ControlActiveColor { get; set; }

    /// <inheritdoc cref="IReadOnlyTheme.ControlForegroundColor"/>
    public System.Windows.Media.Color ControlForegroundColor { get; set; }

    /// <inheritdoc cref="IReadOnlyTheme.ControlSelectedBorderColor"/>
    public System.Windows.Media.Color ControlSelectedBorderColor { get; set; }

    /// <inheritdoc cref="IReadOnlyTheme.ControlItemBackgroundColor"/>
    public System.Windows.Media.Color ControlItemBackgroundColor { get; set; }

    /// <inheritdoc cref="IReadOnlyTheme.ControlItemReadonlyBackgroundColor"/>
    public System.Windows.Media.Color ControlItemReadonlyBackgroundColor { get; set; }

    /// <inheritdoc cref="IReadOnlyTheme.ControlItemEditBackgroundColor"/>
    public System.Windows.Media.Color ControlItemEditBackgroundColor { get; set; }

    /// <inheritdoc cref="IReadOnlyTheme.ControlEditForegroundColor"/>
    public System.Windows.Media.Color ControlEditForegroundColor { get; set; }

    /// <inheritdoc cref="IReadOnlyTheme.ControlFillColor"/>
    public System.Windows.Media.Color ControlFillColor { get; set; }

    /// <inheritdoc cref="IReadOnlyTheme.HorizontalTextAlignment"/>
    public HorizontalAlignment HorizontalTextAlignment { get; set; }

    /// <inheritdoc cref="IReadOnlyTheme.ControlBorderWidth"/>
    public int ControlBorderWidth { get; set; }

    /// <inheritdoc cref="IReadOnlyTheme.ControlSelectedBorderWidth"/>
    public int ControlSelectedBorderWidth { get; set; }

    /// <inheritdoc cref="IReadOnlyTheme.DefaultFontSize"/>
    public int DefaultFontSize { get; set; }

    /// <inheritdoc cref="IReadOnlyTheme.Padding"/>
    public int Padding { get; set; }

    /// <inheritdoc cref="IReadOnlyTheme.Title"/>
    public string Title { get; set; }

    /// <inheritdoc cref="IReadOnlyTheme.Id"/>
    public int Id { get; set; }
    
    #endregion // Реализация интерфейса IReadOnlyTheme
}
