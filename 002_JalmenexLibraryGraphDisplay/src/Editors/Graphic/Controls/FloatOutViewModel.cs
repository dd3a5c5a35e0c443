/*
 * Text element view model whose constructor sets its height from the base lookup table, indexed by
 * the font size converted to a byte.
 */
using System.Drawing.Design;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;


namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic.Controls
{
    public class FloatOutViewModel : TextVisualElementViewModel
    {
        public FloatOutViewModel(VisualElementModel model) : base(model)
        {
            _heightProp.Value = _heightFromFontSize[(byte)System.Convert.ChangeType(_fontSize.Value, typeof(byte))];
        }
    }
}
