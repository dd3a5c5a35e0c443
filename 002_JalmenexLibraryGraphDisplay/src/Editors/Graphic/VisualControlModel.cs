using System;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.Factories;

namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic
{
    /// <summary>
    /// Элемент управления графического экрана: положение и размер хранятся в его свойствах
    /// CoordinateX, CoordinateY, Width и Height.
    /// </summary>
    [Serializable]
    public class VisualControlModel : ControlModel
    {
        /// <summary>
        /// Names of the properties that the editors and the simulation look up on a control.
        /// </summary>
        public const string ActiveToggleButtons = nameof(ActiveToggleButtons);
        public const string BorderColor = nameof(BorderColor);
        public const string BorderThickness = nameof(BorderThickness);
        public const string CellHeight = nameof(CellHeight);
        public const string CellWidth = nameof(CellWidth);
        public const string Color = nameof(Color);
        public const string ColorFalse = nameof(ColorFalse);
        public const string Colors = nameof(Colors);
        public const string ControlOrientation = nameof(ControlOrientation);
        public const string EllipseData = nameof(EllipseData);
        public const string EllipseType = nameof(EllipseType);
        public const string FontSize = nameof(FontSize);
        public const string Foreground = nameof(Foreground);
        public const string IndicatorType = nameof(IndicatorType);
        public const string IsFilled = nameof(IsFilled);
        public const string OutOfListColor = nameof(OutOfListColor);
        public const string ReadOnlyPropertyName = "ReadOnly";
        public const string RotateAngle = nameof(RotateAngle);
        public const string ShapeThickness = nameof(ShapeThickness);
        public const string Strings = nameof(Strings);
        public const string ToggleButtonColor = nameof(ToggleButtonColor);
        public const string ToggleButtonFillColor = nameof(ToggleButtonFillColor);
        public const string ToggleButtonMarkColor = nameof(ToggleButtonMarkColor);
        public const string ToggleButtonThickness = nameof(ToggleButtonThickness);
        public const string ToggleButtonsType = nameof(ToggleButtonsType);
        public const string TumblerColorFalse = nameof(TumblerColorFalse);
        public const string TumblerColorTrue = nameof(TumblerColorTrue);
        public const string Variable = nameof(Variable);

        public VisualControlModel(string type, string title, IEnumerable<PropertyElementFactory> properties)
            : base(type, title, properties)
        {
        }

        protected VisualControlModel(string type, string title, PropertyCollection propList)
            : base(type, title, propList)
        {
        }

        public string UserName
        {
            get => Title;
            set => GetProperty(UserNameProperty).Value = value;
        }

        public void Resize(double x, double y, double width, double height)
        {
            CoordinateX = x;
            CoordinateY = y;
            Width = width;
            Height = height;
        }

        public double CoordinateX
        {
            get => Convert.ToDouble(GetProperty(nameof(CoordinateX))?.Value ?? 0);
            set => GetProperty(nameof(CoordinateX)).Value = (ushort)value;
        }

        public double CoordinateY
        {
            get => Convert.ToDouble(GetProperty(nameof(CoordinateY))?.Value ?? 0);
            set => GetProperty(nameof(CoordinateY)).Value = (ushort)value;
        }

        public double Width
        {
            get => Convert.ToDouble(GetProperty(nameof(Width))?.Value ?? 0);
            set => GetProperty(nameof(Width)).Value = (ushort)value;
        }

        public double Height
        {
            get => Convert.ToDouble(GetProperty(nameof(Height))?.Value ?? 0);
            set => GetProperty(nameof(Height)).Value = (ushort)value;
        }

        /// <summary>
        /// A copy with its own id and copies of the properties (Clone of each property).
        /// </summary>
        public override object Clone() =>
            new VisualControlModel(_type, _title, new PropertyCollection(_propList.Select(property => (BasePropertyElement)property.Clone())));
    }
}
