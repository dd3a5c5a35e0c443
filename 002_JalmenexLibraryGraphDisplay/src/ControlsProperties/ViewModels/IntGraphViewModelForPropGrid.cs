/*
 * Passes the decorated control, shared resources and host to the base property-grid view model,
 * with the static _hiddenProperties list of six property names as the last argument.
 */
using System.Collections.Generic;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels
{
    class IntGraphViewModelForPropGrid : ViewModelForPropertyGrid
    {
        public IntGraphViewModelForPropGrid(IControl decoratedControl, CommonResources commonResources, IHostProject host)
            : base(decoratedControl, commonResources, host, _hiddenProperties)
        {
        }

        /// <summary>
        /// Initialized before any instance constructor runs, so it is set when passed to the base.
        /// </summary>
        static readonly IEnumerable<string> _hiddenProperties = new[] { "YDelimetersCount", "DelimeterLenght", "DelimeterThickness", "AxisThickness", "NetThickness", "ValType" };
    }
}
