/*
 * View model for a text output element; at construction its only work is setting Height from the
 * font size through the base class's lookup table.
 */
using Jalmenex.LibraryGraphDisplay.Interfaces;
using Jalmenex.LibraryGraphDisplay.Models;
using System;

namespace Jalmenex.LibraryGraphDisplay.ViewModels.Controls
{
    public class FloatOutViewModel : TextVisualElementViewModel
    {
        public FloatOutViewModel(VisualElementModel model) : base(model)
        {
            _heightProp.Value = _heightFromFontSize[(byte)Convert.ChangeType(_fontSize.Value, typeof(byte))];
        }
    }
}
