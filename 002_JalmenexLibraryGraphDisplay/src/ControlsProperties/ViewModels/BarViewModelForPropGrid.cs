/*
 * Builds the property-grid view model for a bar control by passing the base class ValType and
 * FontID as the property names to hide; everything else comes from ViewModelForPropertyGrid.
 */
using System.Collections.Generic;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.BaseDescriptors;
using GalaSoft.MvvmLight.Ioc;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels
{
    public class BarViewModelForPropGrid : ViewModelForPropertyGrid
    {
        private static readonly IEnumerable<string> _hiddenProperties = new[] {"ValType", "FontID"};

        public BarViewModelForPropGrid(IControl decoratedControl,
            CommonResources commonResources, IHostProject host)
            : base(decoratedControl, commonResources, host, _hiddenProperties)
        {
        }
    }
}
