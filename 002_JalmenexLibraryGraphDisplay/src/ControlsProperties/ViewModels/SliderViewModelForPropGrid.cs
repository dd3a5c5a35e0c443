/*
 * Property grid view model for a slider that adds nothing to the base and passes the control,
 * shared resources and host straight through.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels
{
    internal class SliderViewModelForPropGrid : ViewModelForPropertyGrid
    {
        public SliderViewModelForPropGrid(IControl decoratedControl, CommonResources commonResources, IHostProject host)
            : base(decoratedControl, commonResources, host) { }
    }
}
