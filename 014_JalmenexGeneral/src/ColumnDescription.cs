/*
 * Holds an alignment code and a fill width for one column. FillWidth starts at -1 and Alignment
 * starts at 0.
 */
namespace Jalmenex.General {
    public sealed class ColumnDescription {
        public int Alignment {
            get { return this._alignment; }
            set { this._alignment = value; }
        }
        public int FillWidth {
            get { return this._fillWidth; }
            set { this._fillWidth = value; }
        }
        int _alignment;

        int _fillWidth = -1;
    }
}
