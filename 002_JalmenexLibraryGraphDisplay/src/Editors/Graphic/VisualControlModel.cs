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
        public VisualControlModel(string type, string title, IEnumerable<PropertyElementFactory> properties)
            : base(type, title, properties)
        {
        }

        protected VisualControlModel(string type, string title, PropertyCollection propList)
            : base(type, title, propList)
        {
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

        public uint Width
        {
            get => Convert.ToUInt32(GetProperty(nameof(Width))?.Value ?? 0);
            set => GetProperty(nameof(Width)).Value = (ushort)value;
        }

        public uint Height
        {
            get => Convert.ToUInt32(GetProperty(nameof(Height))?.Value ?? 0);
            set => GetProperty(nameof(Height)).Value = (ushort)value;
        }

        /// <summary>
        /// A copy with its own id and copies of the properties (Clone of each property).
        /// </summary>
        public override object Clone() =>
            new VisualControlModel(_type, _title, new PropertyCollection(_propList.Select(property => (BasePropertyElement)property.Clone())));
    }
}
