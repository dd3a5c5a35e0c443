/*
 * Limits a table's width so that, from the control's current X coordinate, it stays within the
 * screen and is at least MinWidth. CheckValue ignores parents that are not VisualControlModel and
 * reads ScreenWidth from VisualizationAdapter. It rejects zero, clamps the value and writes the
 * result back as a ushort. Conversion failures are turned into an ArgumentException naming the
 * allowed range.
 */
using System;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators
{
    /// <summary>
    /// Валидатор обеспечивает проверку допустимых значений ширины графического элемента управления "Таблица"
    /// </summary>
    [Serializable]
    public sealed class TableWidthValidator : BasePropertyValidator
    {
        /// <summary>
        /// Минимальная ширина таблицы
        /// </summary>
        public double MinWidth { get; set; } = 1.0;

        public TableWidthValidator(BasePropertyValidator? next) : base(next)
        {
        }

        /// <summary>
        /// Проверяет корректность ввода ширины
        /// </summary>
        /// <param name="newWidth">Проверяемая ширина</param>
        /// <param name="parent">Родительский элемент</param>
        /// <exception cref="ArgumentException">Валидация не пройдена</exception>
        protected override void CheckValue(ref object newWidth, IControl parent)
        {
            var control = parent as LibraryGraphDisplay.Editors.Graphic.VisualControlModel;
            if(control == null)
                return;
            
            double posX = control.CoordinateX;
            uint maxWidth = VisualizationAdapter.ScreenWidth;
            double width = ToDouble(newWidth, MinWidth, maxWidth - posX);

            if (width == 0)
            {
                throw (new ArgumentException(Properties.Resources.UnacceptableValue));
            }

            try
            {
                // A width running past the right edge is cut to the space left: ScreenWidth 800, X
                // 700 and width 150 give 100.
                if (width > maxWidth || width + posX > maxWidth)
                {
                    newWidth = Convert.ToUInt16(maxWidth - posX);
                }
                else if (width < MinWidth)
                {
                    newWidth = Convert.ToUInt16(MinWidth);
                }
                else
                {
                    newWidth = Convert.ToUInt16(width);
                }
            }
            catch (Exception)
            {
                // Convert.ToUInt16 throws OverflowException for results outside 0 to 65535, for
                // instance when X lies beyond the screen and the space left is negative; the
                // message shows MinWidth and that space without decimals.
                throw (new ArgumentException(string.Format(Properties.Resources.ErrorValueRange, MinWidth, (maxWidth - posX).ToString("F0"))));
            }
        }
    }
}
