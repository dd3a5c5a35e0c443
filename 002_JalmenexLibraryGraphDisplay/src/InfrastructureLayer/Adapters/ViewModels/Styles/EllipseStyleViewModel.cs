using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles
{
    /// <summary>
    /// Предоставляет свойства представления эллипса в предварительном просмотре.
    /// </summary>
    internal sealed class EllipseStyleViewModel : ControlStyleViewModel
    {
        /// <summary>
        /// The sector preview always spans the fixed angles 0 to 315; no angles are read from the
        /// style.
        /// </summary>
        private const double DefaultSectorBeginAngle = 0;
        private const double DefaultSectorEndAngle = 315;
        /// <summary>
        /// Read from the ColorFalse key. ActiveColor passes IsFilled as the visibility flag, so an
        /// unfilled ellipse, the default, keeps this colour with minimum alpha.
        /// </summary>
        private const long DefaultColorFalse = 4287137928;            // (0xFF888888)
        private const long DefaultBorderColor = 4278190080;          // (0xFF000000)

        /// <summary>
        /// One helper instance serves every ellipse.
        /// </summary>
        private static readonly SectorHelperService SectorHelperService = new SectorHelperService();

        /// <summary>
        /// Инициализирует экземпляр класса <see cref="EllipseStyleViewModel"/>.
        /// </summary>
        /// <param name="controlType">Тип элемента управления представления векторного графического объекта.</param>
        /// <param name="displayName">Название элемента управления представления векторного графического объекта.</param>
        /// <param name="description">Описание элемента управления представления векторного графического объекта.</param>
        /// <param name="imageResourceName">Имя ресурса изображения, которое будет отображено на панели элементов
        ///    целевого редактора векторного графического объекта.
        /// </param>
        /// <param name="defaultSize">Начальные высота и ширина элемента управления представления векторного графического объекта.
        ///    Может иметь значение NULL, если создаваемые экземпляры элемента управления представления векторного графического объекта
        ///    имеют индивидуальные размеры.
        /// </param>
        /// <param name="properties">Свойства элемента управления представления векторного графического объекта.</param>
        /// <param name="isApplied">Признак того, является ли примененным элемент управления представления векторного графического объекта.</param>
        public EllipseStyleViewModel(
            string controlType,
            string displayName,
            string description,
            string imageResourceName,
            Size? defaultSize,
            IReadOnlyList<StylePropertyViewModel> properties,
            bool isApplied)
            : base(controlType, displayName, description, imageResourceName, defaultSize, properties, isApplied)
        { }

        /// <summary>
        /// Возвращает активный цвет.
        /// </summary>
        public Color ActiveColor => GetBackgroundColor(FindColorValue("ColorFalse", DefaultColorFalse), FindBooleanValue("IsFilled", false));

        /// <summary>
        /// Возвращает значение, определяющее сектор.
        /// </summary>
        public bool IsSector => FindEnumValue(nameof(EllipseType), EllipseType.Circle) == EllipseType.Sector;

        /// <summary>
        /// Возвращает толщину линии элемента управления представления векторного графического объекта.
        /// </summary>
        public int ShapeThickness => (int)FindEnumValue(nameof(ShapeThickness), DomainLayer.Enums.ShapeThickness.Thickness1);

        /// <summary>
        /// Возвращает толщину линии сектора элемента управления представления векторного графического объекта.
        /// </summary>
        public int SectorThickness => ShapeThickness * 2;

        /// <summary>
        /// Возвращает цвет границы схемы.
        /// </summary>
        public Color BorderColor => ToColor(FindColorValue(nameof(BorderColor), DefaultBorderColor));

        /// <summary>
        /// Возвращает центр окружности (эллипса).
        /// </summary>
        public Point EllipseCenter => new Point(Width / 2, Height / 2);

        /// <summary>
        /// Возвращает размер дуги.
        /// </summary>
        public Size ArcSize => new Size(Width / 2, Height / 2);

        /// <summary>
        /// Возвращает начальную точку дуги.
        /// </summary>
        public Point ArcStartPoint => SectorHelperService.GetPointOnEllipseByAngle(DefaultSectorBeginAngle, Width, Height);

        /// <summary>
        /// Возвращает конечную точку дуги.
        /// </summary>
        public Point ArcEndPoint => SectorHelperService.GetPointOnEllipseByAngle(DefaultSectorEndAngle, Width, Height);

        /// <summary>
        /// Возвращает значение, что дуга должна быть больше 180 градусов.
        /// </summary>
        public bool IsLargeArc
        {
            get
            {
                // A negative angle would first be wrapped, for example −90 to 270. Angles over 180
                // need the large-arc flag; with the fixed 315 this is always true.
                const double time = DefaultSectorEndAngle;
                double angle = time;
                if (angle < 0)
                    angle += 360;

                return angle > 180;
            }
        }
    }
}
