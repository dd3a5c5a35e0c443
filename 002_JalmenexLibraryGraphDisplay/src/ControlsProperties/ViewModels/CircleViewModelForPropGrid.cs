/*
 * Passes the decorated control, shared resources and host to the base property-grid view model,
 * with the static _hiddenProperties list (Height, Width) as the last argument.
 */
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels
{
    class CircleViewModelForPropGrid : ViewModelForPropertyGrid
    {
        public CircleViewModelForPropGrid(GraphicInterfaces.IControl decoratedControl, Classes.CommonResources commonResources, IHostProject host)
            : base(decoratedControl, commonResources, host, _hiddenProperties)
        {
        }

        /// <summary>
        /// Static field initializers run before any instance constructor, so the base call never
        /// receives null here.
        /// </summary>
        static readonly IEnumerable<string> _hiddenProperties = new[] { "Height", "Width" };
    }
}
