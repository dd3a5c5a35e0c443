/*
 * View model for a bar element that adds nothing to its base except choosing the adorners that
 * decorate it, a border and a resizing handle.
 */
using System;
using System.Collections.Generic;
using Jalmenex.LibraryGraphDisplay.Controls.Adorners;
using Jalmenex.LibraryGraphDisplay.Models;

namespace Jalmenex.LibraryGraphDisplay.ViewModels.Controls
{
    public class BarViewModel : VisualElementViewModel
    {
        public BarViewModel(VisualElementModel model) : base(model)
        {
            DecoratorTypes = new List<Type>
            {
                typeof(BorderAdorner),
                typeof(ResizingAdorner)
            };
        }

    }
}
