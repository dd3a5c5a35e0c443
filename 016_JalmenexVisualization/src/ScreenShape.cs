/*
 * Concrete screen shapes and their supporting types. ScreenShape is a rectangle with a title label
 * and four connection ports, and one zero-size instance is cached as Empty. ScreenshotShape draws
 * a white rectangle beneath a bordered one named Rectangle, hangs an EllipsisLabel under it, and
 * is built either from a live ScreenDevice or from a ScreenShapeSnapshot that carries geometry and
 * an optional background image. Each way it comes into being, including deserialization,
 * subscribes to the device's title and modification events, updating the label or signalling the
 * document's ModifiedService. EllipsisLabel paints the title on one line under the shape in each
 * view, trimmed with an ellipsis.
 */
namespace Jalmenex.Visualization;

using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Serialization;

using Nevron.Dom;
using Nevron.GraphicsCore;
using Nevron.Diagram;
using Nevron.Diagram.WinForm;

using Domain.Series200;

using ExternalInterfaces;
using ExternalInterfaces.Interfaces;


/// <summary>
/// Класс графического представления графа отображаемого объекта
/// Содержит базовый набор элментов
/// </summary>
[Serializable]
sealed class ScreenShape : ScreenBaseShape
{
    /// <summary>
    /// Created on the first read of Empty and reused by every later caller.
    /// </summary>
    [NonSerialized] private static NShape? _empty;

    /// <summary>
    /// Пустой экран для виртуального перехода на ветвление
    /// </summary>
    internal static NShape Empty => _empty ?? (_empty = new ScreenShape(ScreenDevice.Empty, x: 0, y: 0, width: 0, height: 0, visualFacade: null));

    public ScreenShape()
    {
    }

    internal ScreenShape(ScreenDevice screen, float x, float y, float width, float height, IVisualizationFacade? visualFacade)
    {
        // The property object comes first because the label text and later UpdateName calls read
        // the title through it.
        _screenProperty = new ScreenShapeProperty(screen: screen, visualFacade: visualFacade, shape: this);

        Labels.DefaultLabel.Text = screen.Title;
        // Named with RectangleName so CreateSnapshot and UpdateScreenShape can find this rectangle
        // by name.
        NRectanglePath rectangle = new(x: x, y: y, width: width, height: height) { Name = ScreenshotShape.RectangleName };

        Primitives.AddChild(child: rectangle);

        // Model bounds are taken from the rectangle before ports are created, since the ports are
        // placed by offsets against the bounds.
        UpdateModelBounds();
        CreateShapeElements(mask: ShapeElementsMask.Ports);

        NPortCollection ports = Ports;
        // Добавляем порты для соединения переходов
        NRotatedBoundsPort topLeftPort = new(offset: new NContentAlignment(h: -50, v: -30)) { Name = TopLeft};
        ports.AddChild(child: topLeftPort);
        NRotatedBoundsPort bottomTopLeftPort = new(offset: new NContentAlignment(h: -50, v: 30)) { Name = BottomLeft};
        ports.AddChild(child: bottomTopLeftPort);
        NRotatedBoundsPort topRightPort = new(offset: new NContentAlignment(h: 50, v: -30))  { Name = TopRight};
        ports.AddChild(child: topRightPort);
        NRotatedBoundsPort bottomRightPort = new(offset: new NContentAlignment(h: 50, v: 30))  { Name = BottomRight };
        ports.AddChild(child: bottomRightPort);

        RouteObstacleType = RouteObstacleType.ExactShape;

        screen.TitleScreenChanged += (_, _) => UpdateName();
    }

    internal override void UpdateName()
    {
        Labels.DefaultLabel.Text = this._screenProperty.Title;
        // Drawing must be set, so this runs only once the shape belongs to a drawing.
        Drawing.SmartRefreshAllViews();
    }
}

/// <summary>
/// Графическое представление устройства реального экрана
/// Название соответсвует названию устройства
/// Фон графического представления - изображение текущего состояние экрана
/// </summary>
[Serializable]
public sealed class ScreenshotShape : ScreenBaseShape
{
    public const string RectangleName = "Rectangle";

    public ScreenshotShape()
    {
        // Interaction is turned off; protection leaves move and resize open but blocks delete and
        // copy.
        InteractionStyle = new NInteractionStyle(mask: InteractionStyleMask.None);
        Protection = new NAbilities(mask: AbilitiesMask.UnprotectMove | AbilitiesMask.UnprotectResize | AbilitiesMask.ProtectDelete |AbilitiesMask.ProtectCopy); 
    }
    /// <summary>
    /// Chains to the parameterless constructor so interaction and protection are set before the
    /// property object is made.
    /// </summary>
    private ScreenshotShape(ScreenDevice screen, IVisualizationFacade visualFacade) : this()
    {
        _screenProperty = new ScreenShapeProperty(screen, visualFacade, this);
        screen.TitleScreenChanged += OnTitleScreenChanged;
        screen.Modified += OnScreenDeviceModified;

    }

    private ScreenshotShape(ScreenShapeSnapshot snapshot, IVisualizationFacade visualizationFacade, ControlElementFactory controlElementFactory) : this()
    {
        // The snapshot's identifier is restored before Build runs, because Build anchors the label
        // to UniqueId.
        UniqueId = snapshot.UniqueId;
        _screenProperty = new ScreenShapeProperty(snapshot.PropertySnapshot, visualizationFacade, this, controlElementFactory);
        _screenProperty.Screen.TitleScreenChanged += OnTitleScreenChanged;
        _screenProperty.Screen.Modified += OnScreenDeviceModified;

    }

    internal static ScreenshotShape FromScreenDevice(ScreenDevice screen, float x, float y, float width, float height, IVisualizationFacade visualFacade)
    {
        ScreenshotShape shp = new(screen, visualFacade);
        // Geometry is built after the property object, using the device's current title.
        shp.Build(title: screen.Title, x: x, y: y, width: width, height: height);
        return shp;
    }

    internal static ScreenshotShape FromSnapshot(ScreenShapeSnapshot snapshot, IVisualizationFacade visualizationFacade, ControlElementFactory controlElementFactory)
    {
        ScreenshotShape shp = new(snapshot, visualizationFacade, controlElementFactory);
        // The label takes the title stored in the snapshot rather than reading the device.
        shp.Build(title: snapshot.PropertySnapshot.ScreenDeviceSnapshot.Title, x: snapshot.X, y: snapshot.Y, width: snapshot.Width, height: snapshot.Height);

        // Установка изображения (подразумевается, что данный формат будет использоваться только для импортированного скриншота)
        if (snapshot.Background is not null)
        {
            // Only the named, bordered rectangle gets the image; the white rectangle added first
            // keeps its plain fill.
            NStyle style = (shp.Primitives.GetChildByName(RectangleName) as NRectanglePath ?? throw new InvalidOperationException()).Style;
            // The bitmap is copied from the snapshot image, so the shape holds its own Bitmap
            // instance.
            style.FillStyle = new NImageFillStyle(new Bitmap(original: snapshot.Background)) { TextureMappingStyle = { MapLayout = MapLayout.Fit } };
        }

        return shp;
    }

    /// <summary>
    /// Re-attaches both device handlers once deserialization has restored _screenProperty.
    /// </summary>
    [OnDeserialized]
    private void OnDeserialized(StreamingContext sc)
    {
        ScreenDevice screen = _screenProperty.Screen;
        screen.TitleScreenChanged += OnTitleScreenChanged;
        screen.Modified += OnScreenDeviceModified;
    }

    private void OnTitleScreenChanged(object sender, EventArgs eventArgs) => UpdateName();
    /// <summary>
    /// Signals only when the shape sits in an NDocument that has a ModifiedService; otherwise the
    /// change is ignored.
    /// </summary>
    private void OnScreenDeviceModified(object sender, EventArgs eventArgs) => ((Drawing as NDocument)?.GetServiceOfType(type: typeof(ModifiedService)) as ModifiedService)?.Signal();

    internal override void UpdateName()
    {
        string title = _screenProperty.Title;
        // The null check lets this run before the label collection exists.
        if (Labels != null) Labels.DefaultLabel.Text = title;
        (Drawing as NDocument)?.SmartRefreshAllViews();
    }

    #region AdditionalMethods

    #region BuildingFigureMethods

    private void Build(string title, float x, float y, float width, float height)
    {
        // The first rectangle has a white fill and a cloned empty stroke, so the shared stroke
        // object is never changed through this shape.
        NRectanglePath rectangle = new(x: x, y: y, width: width, height: height)
        {
            Style = new NStyle { StrokeStyle = (NStrokeStyle)NativeMethods.EmptyStroke.Clone(), FillStyle = new NColorFillStyle(color: Color.White) }
        };
        Primitives.AddChild(child: rectangle);
        // The second rectangle, same size and added after, carries the name and a 2-unit dark
        // slate gray border with no fill set.
        rectangle = new NRectanglePath(x: x, y: y, width: width, height: height)
        {
            Name = RectangleName,
            Style = new NStyle() { StrokeStyle = new NStrokeStyle(width: 2, color: Color.DarkSlateGray) }
        };
        Primitives.AddChild(child: rectangle);

        // Existing labels are cleared and the collection recreated so the EllipsisLabel below
        // becomes the only and default label, which UpdateName then writes to.
        Labels.RemoveAllChildren();
        CreateShapeElements(mask: ShapeElementsMask.Labels);

        // Добавление надписи с названием экрана
        EllipsisLabel label = new(title, UniqueId, new NMargins(0, 0, height + 40, -20));
        Labels.AddChild(child: label);
        Labels.DefaultLabelUniqueId = label.UniqueId;

        
        // Bounds are refreshed from the two rectangles before the ports are placed against them.
        UpdateModelBounds();
        CreateShapeElements(mask: ShapeElementsMask.Ports);

        NPortCollection ports = Ports;
        // Добавляем порты для соединения переходов
        NRotatedBoundsPort topLeftPort = new(offset: new NContentAlignment(h: -50, v: -30)) { Name = TopLeft };
        ports.AddChild(child: topLeftPort);
        NRotatedBoundsPort bottomTopLeftPort = new(offset: new NContentAlignment(h: -50, v: 30)) { Name = BottomLeft };
        ports.AddChild(child: bottomTopLeftPort);
        NRotatedBoundsPort topRightPort = new(offset: new NContentAlignment(h: 50, v: -30)) { Name = TopRight };
        ports.AddChild(child: topRightPort);
        NRotatedBoundsPort bottomRightPort = new(offset: new NContentAlignment(h: 50, v: 30)) { Name = BottomRight };
        ports.AddChild(child: bottomRightPort);

        // Links are routed around the shape's exact outline.
        RouteObstacleType = RouteObstacleType.ExactShape;

    }

    #endregion

    #endregion
}

/// <summary>
/// Содержит основные св-ва для экземпляров класса  <see cref="ScreenshotShape"/>
/// </summary>
public sealed class ScreenShapeSnapshot
{
    /// <summary>
    /// Версия экрана визуализации (всегда установлен в 1 для скриншота)
    /// </summary>
    public int Version { get; }

    /// <summary>
    /// Уникальный идентификатор экрана визуализации
    /// </summary>
    public Guid UniqueId { get; }

    /// <summary>
    /// Снимок экрана с основными характеристиками
    /// </summary>
    public ScreenShapePropertySnapshot PropertySnapshot { get; }
    /// <summary>
    /// Положение фигуры по горизонтали
    /// </summary>
    public float X { get; }
    /// <summary>
    /// Положение фигуры по вертикали
    /// </summary>
    public float Y { get; }
    /// <summary>
    /// Ширина фигуры
    /// </summary>
    public float Width { get; }
    /// <summary>
    /// Высота фигуры
    /// </summary>
    public float Height { get; }
    /// <summary>
    /// Изображение фона
    /// </summary>
    /// <remarks>
    /// При указании формата <see cref="Aspects.ExportServiceImpl._exportAsSnapshot"/> не используется
    /// </remarks>
    public Image? Background { get; }

    /// <summary>
    /// Stores every value as given, with no checks; documentContent becomes Background.
    /// </summary>
    public ScreenShapeSnapshot(int version, Guid uniqueId, ScreenShapePropertySnapshot propertySnapshot, float x, float y, float width, float height, Image? documentContent)
    {
        Version = version;
        PropertySnapshot = propertySnapshot;
        X = x;
        Y = y;
        Width = width;
        Height = height;
        Background = documentContent;
        UniqueId = uniqueId;
    }
}

[Serializable]
sealed class EllipsisLabel : NBoundsLabel
{
    public EllipsisLabel(string text, Guid anchorUniqueId, NMargins margins) : base(text, anchorUniqueId, margins)
    {
    }

    public EllipsisLabel()
    {
    }

    /// <summary>
    /// Draws the text directly instead of using the base label painting.
    /// </summary>
    public override void Paint(NPaintContext context)
    {
        var graphics = new NGraphics(context);
        Color color;
        StringAlignment alignment;
        // Takes the text fill's primary color and maps vertical alignment to the string's
        // horizontal alignment: Top gives Far, Bottom gives Near, anything else Center.
        if (Style is { TextStyle: { FillStyle: { } fillStyle } textStyle })
        {
            NTextStyle textStyle1 = textStyle;
            color = fillStyle.GetPrimaryColor().ToColor();
            alignment = textStyle1.StringFormatStyle.VertAlign switch
            {
                VertAlign.Top => StringAlignment.Far,
                VertAlign.Bottom => StringAlignment.Near,
                _ => StringAlignment.Center
            };
        }
        else
        {
            // Without a text fill style the title is drawn black and centered.
            color = Color.Black;
            alignment = StringAlignment.Center;
        }

        NShape anchorShape = Shape;
        NRectangleF bounds = anchorShape.Bounds;
        // Drawn once per view, with that view's font; in a view where the anchor shape is
        // selected, the brush uses the selected text color instead.
        foreach (var documentView in anchorShape.Drawing.Views)
        {
            NDrawingView? view = (NDrawingView)documentView;
            using Brush brush = view.Selection.Nodes.Exist(item => ReferenceEquals(item, anchorShape)) ? new SolidBrush(view.InteractiveAppearance.SelectedTextFillStyle.GetPrimaryColor().ToColor()) : new SolidBrush(color);
            // The text sits in a 20-unit strip just below the shape, as wide as it: bounds
            // (0,0,110,60) give the strip (0,60,110,20). NoWrap with EllipsisCharacter trims long
            // titles to one line.
            graphics.DeviceGraphics.DrawString(s: Text, font: view.Font, brush: brush, layoutRectangle: new RectangleF(x: bounds.X, y: bounds.Y + bounds.Height, width: bounds.Width, height: 20), format: new StringFormat(StringFormatFlags.NoWrap) { Trimming = StringTrimming.EllipsisCharacter, LineAlignment = StringAlignment.Center, Alignment = alignment });
        }
    }
}
