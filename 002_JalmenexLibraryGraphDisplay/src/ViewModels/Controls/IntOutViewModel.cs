/*
 * View model for an integer output element; its constructor only derives Height from the font size
 * through the base lookup table.
 */
using Jalmenex.LibraryGraphDisplay.Interfaces;
using Jalmenex.LibraryGraphDisplay.Models;
using System;

namespace Jalmenex.LibraryGraphDisplay.ViewModels.Controls
{
    public class IntOutViewModel : TextVisualElementViewModel
    {
        public IntOutViewModel(VisualElementModel model) : base(model)
        {
            _heightProp.Value = _heightFromFontSize[(byte)Convert.ChangeType(_fontSize.Value, typeof(byte))];
        }
    }
}
