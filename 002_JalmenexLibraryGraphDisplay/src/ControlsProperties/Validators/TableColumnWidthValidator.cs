/*
 * Clamps a proposed column width for a table so the remaining columns can each still have
 * MinColumnWidth inside the control's current width. CheckValue acts only when the parent is a
 * VisualControlModel. It derives the upper bound from GetColumnCount, rejects a zero width and
 * writes the clamped value back as an int. GetColumnCount is marked NonSerialized, so a formatter
 * honouring that attribute leaves the delegate unset after deserialization.
 */
using System;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators
{
    /// <summary>
    /// Валидатор обеспечивает проверку допустимых значений ширины колонки графического элемента управления "Таблица"
    /// </summary>
    [Serializable]
    public class TableColumnWidthValidator : BasePropertyValidator
    {
        /// <summary>
        /// Минимальная ширина отдельной колонки таблицы
        /// </summary>
        public double MinColumnWidth { get; set; } = 1.0;

        /// <summary>
        /// Функция, возвращающая количество колонок в таблице
        /// </summary>
        [field: NonSerialized]
        public Func<int> GetColumnCount { get; set; } = () => 2;

        public TableColumnWidthValidator(BasePropertyValidator? next) : base(next)
        {
        }

        protected override void CheckValue(ref object newWidth, IControl parent)
        {
            var control = parent as LibraryGraphDisplay.Editors.Graphic.VisualControlModel;
            if(control == null)
                return;
            
            // With Width 100, MinColumnWidth 1 and three columns, maxWidth is 100 - 1 * 2 = 98.
            double maxWidth = control.Width - (MinColumnWidth * (GetColumnCount() - 1));
            double width = ToDouble(newWidth, MinColumnWidth, maxWidth);

            if (width == 0)
            {
                throw (new ArgumentException(Properties.Resources.UnacceptableValue));
            }

            try
            {
                if (width > maxWidth )
                {
                    // Convert.ToInt32 rounds to the nearest even integer on a tie, so 42.5 becomes
                    // 42 and 43.5 becomes 44.
                    newWidth = Convert.ToInt32(maxWidth);
                }
                else if (width < MinColumnWidth )
                {
                    newWidth = Convert.ToInt32(MinColumnWidth);
                }
                else
                {
                    newWidth = Convert.ToInt32(width);
                }
            }
            catch (Exception)
            {
                throw (new ArgumentException(string.Format(Properties.Resources.ErrorValueRange, MinColumnWidth, maxWidth.ToString("F0"))));
            }
        }

    }
}
