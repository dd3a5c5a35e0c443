/*
 * Hands the decorated control, shared resources and host to the base property-grid view model,
 * with the static _hiddenProperties list naming Height, Width and StringCount.
 */
using System.Collections.Generic;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels
{
    class LabelViewModelForPropGrid : ViewModelForPropertyGrid
    {
        public LabelViewModelForPropGrid(IControl decoratedControl, CommonResources commonResources, IHostProject host)
            : base(decoratedControl, commonResources, host, _hiddenProperties) { }
        


        static readonly IEnumerable<string> _hiddenProperties = new [] { "Height", "Width", "StringCount"};
    }
}
