/*
 * Constructor sets the height property from the base font-size table, indexed by the font size as
 * a byte.
 */
namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic.Controls
{
    public class IntEnterViewModel : TextVisualElementViewModel
    {
        public IntEnterViewModel(VisualElementModel model) : base(model)
        {
            _heightProp.Value = _heightFromFontSize[(byte)System.Convert.ChangeType(_fontSize.Value, typeof(byte))];
        }
    }
}
