using System.Drawing.Design;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;


namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic.Controls
{
    /// <summary>
    /// Integer output field; its height comes from the font size table.
    /// </summary>
    public class IntOutViewModel: TextVisualElementViewModel
    {
        public IntOutViewModel(VisualElementModel model) : base(model)
        {
            // Font size must fit a byte and index the height table.
            _heightProp.Value = _heightFromFontSize[(byte)System.Convert.ChangeType(_fontSize.Value, typeof(byte))];
        }
    }
}
