/*
 * Property grid view model for a toggle that passes the base one shared, fixed list whose only
 * hidden property name is Height.
 */
using System.Collections.Generic;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels
{
    internal class ToggleViewForPropGrid : ViewModelForPropertyGrid
    {
        private static readonly IEnumerable<string> _hiddenProperties = new[] { "Height" };

        public ToggleViewForPropGrid(IControl decoratedControl, CommonResources commonResources, IHostProject host)
           : base(decoratedControl, commonResources, host, _hiddenProperties) { }
    }
}
