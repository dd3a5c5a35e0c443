using System;
using System.ComponentModel;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Models
{
    /// <summary>
    /// Тип эллипса и углы сектора (DomainLayer.EllipseData).
    /// </summary>
    [Serializable]
    internal sealed class PropertyEllipse : BasePropertyElement
    {
        private EllipseData _storedState;

        public PropertyEllipse(string name, VariableType typeProperty)
            : base(name, typeProperty)
        {
            _value = new EllipseData();
        }

        public PropertyEllipse(BasePropertyElement other)
            : base(other)
        {
            // A copy, so the two properties never share one EllipseData; a source of another type
            // gives the default ellipse.
            _value = Copy((other as PropertyEllipse)?.Ellipse ?? new EllipseData());
        }

        [Browsable(false)]
        public EllipseData Ellipse => (EllipseData)_value;

        /// <summary>
        /// Snapshot taken before a nested edit. It is not cleared, so later notifications reuse it
        /// until the next StoreCurrentState.
        /// </summary>
        public void StoreCurrentState() => _storedState = Copy(Ellipse);

        public void NotifyNestedPropertyChanged()
        {
            // Without a snapshot, a copy of the current state is sent instead.
            RaiseValueChanged(_storedState ?? Copy(Ellipse), true);
        }

        /// <summary>
        /// All three fields are copied, so later edits through Ellipse leave snapshots as they
        /// were.
        /// </summary>
        private static EllipseData Copy(EllipseData ellipse) => new EllipseData
        {
            Type = ellipse.Type,
            SectorBeginAngle = ellipse.SectorBeginAngle,
            SectorEndAngle = ellipse.SectorEndAngle
        };
    }
}
