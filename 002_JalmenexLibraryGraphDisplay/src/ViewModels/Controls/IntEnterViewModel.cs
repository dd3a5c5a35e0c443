/*
 * View model for an integer entry element; the constructor only sets Height from the font size
 * through the base lookup table.
 */
using Jalmenex.LibraryGraphDisplay.Interfaces;
using Jalmenex.LibraryGraphDisplay.Models;
using System;

namespace Jalmenex.LibraryGraphDisplay.ViewModels.Controls
{
    public class IntEnterViewModel : TextVisualElementViewModel
    {
        public IntEnterViewModel(VisualElementModel model) : base(model)
        {
            _heightProp.Value = _heightFromFontSize[(byte)Convert.ChangeType(_fontSize.Value, typeof(byte))];
        }

    }
}
