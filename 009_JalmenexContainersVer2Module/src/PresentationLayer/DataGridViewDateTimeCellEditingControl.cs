/*
 * A DateTimePicker used as a DataGridView cell editor. It shows and returns values in the current
 * culture's short date pattern followed by its long time pattern. The grid writes the cell's text
 * through EditingControlFormattedValue, which parses it into Value, and reads back text formatted
 * with the same pattern. Each value change marks both the control and the grid's current cell
 * dirty, so the grid knows to commit the new value.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Jalmenex.ContainersVer2Module.PresentationLayer
{
    public class DataGridViewDateTimeCellEditingControl : DateTimePicker, IDataGridViewEditingControl
    {
        private DataGridView _dataGridView;
        private bool _valueChanged;
        private int _rowIndex;

        public DataGridView EditingControlDataGridView
        {
            get { return _dataGridView; }
            set { _dataGridView = value; }
        }

        public bool EditingControlValueChanged
        {
            get { return _valueChanged; }
            set { _valueChanged = value; }
        }

        public Cursor EditingPanelCursor => Cursor;

        public int EditingControlRowIndex
        {
            get { return _rowIndex; }
            set { _rowIndex = value; }
        }

        public DataGridViewDateTimeCellEditingControl()
        {
            Format = DateTimePickerFormat.Custom;
            var currentCulture = CultureInfo.CurrentCulture;
            // For en-US this gives "M/d/yyyy h:mm:ss tt", so a value shows as, for example,
            // "3/4/2021 1:05:09 PM".
            CustomFormat = currentCulture.DateTimeFormat.ShortDatePattern + " " +
                           currentCulture.DateTimeFormat.LongTimePattern;
        }

        /// <summary>
        /// Text is always derived from Value; assignments through the setter are ignored.
        /// </summary>
        public override string Text
        {
            get
            {
                return Value.ToString(CustomFormat);
            }
            set
            {
            }
        }

        public bool RepositionEditingControlOnValueChange => false;

        public object EditingControlFormattedValue
        {
            get
            {
                return Value.ToString(CustomFormat);
            }
            set
            {
                // Non-string values are ignored and leave Value unchanged.
                if (!(value is string text))
                {
                    return;
                }
                try
                {
                    // Parse uses the current culture, the same culture that built CustomFormat, so
                    // the control's own output parses back.
                    Value = DateTime.Parse(text);
                }
                catch
                {
                    // On a parse failure the picker shows the current time and the exception still
                    // reaches the grid.
                    Value = DateTime.Now;
                    throw;
                }
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
            CalendarForeColor = dataGridViewCellStyle.ForeColor;
            CalendarMonthBackground = dataGridViewCellStyle.BackColor;
        }
        public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
        {
            // Masking with KeyCode drops Shift, Ctrl and Alt, so for example Shift+Left is treated
            // as Left.
            switch (key & Keys.KeyCode)
            {
                // Page up/down, Home, End and the arrow keys always stay with the picker, so they
                // move between date parts instead of moving the grid's current cell.
                case Keys.Prior:
                case Keys.Next:
                case Keys.End:
                case Keys.Home:
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                    return true;
                default:
                    // Other keys go to the picker only when the grid does not claim them.
                    return !dataGridViewWantsInputKey;
            }
        }

        public void PrepareEditingControlForEdit(bool selectAll) { }

        protected override void OnValueChanged(EventArgs eventargs)
        {
            _valueChanged = true;
            // Tells the grid that the current cell holds an uncommitted change.
            EditingControlDataGridView.NotifyCurrentCellDirty(true);
            base.OnValueChanged(eventargs);
        }
    }
}
