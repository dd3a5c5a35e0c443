/*
 * Supplies the shared property-grid view model base with the element, resources, variable selector
 * and editor host, plus a fixed list of property names to hide for this element kind. It adds no
 * members of its own.
 */
using System.Collections.Generic;
using Jalmenex.General;
using Jalmenex.General.Interfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Interfaces;
using Jalmenex.LibraryGraphDisplay.Models;
using Jalmenex.LibraryGraphDisplay.Models.Descriptions;
using Jalmenex.LibraryGraphDisplay.Models.Properties;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelayGeneral.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.ViewModels.PropertyGrid
{
    public class BarViewModelForPropGrid : ViewModelForPropertyGrid
    {
        public BarViewModelForPropGrid(IControlElement decoratedControl, CommonResources commonResources, 
            ISelectVariableDescriptor selectVariableDescriptor,  IVisualizationEditorHost host)
            : base(decoratedControl, commonResources, selectVariableDescriptor, host, _hiddenProperties)
        {
            
        }
        /// <summary>
        /// Static initializers run before any instance constructor. The list therefore already
        /// exists when the constructor passes it to the base, even though it is declared below the
        /// constructor.
        /// </summary>
        private static readonly IEnumerable<string> _hiddenProperties = new []{"ValType", "FontID"};
    }
}
