/*
 * Builds the property-grid view model for an integer graph element, passing its arguments
 * unchanged to the shared base along with a static list of property names to hide.
 */
using System.Collections.Generic;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using Jalmenex.General;
using Jalmenex.General.Interfaces;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Controls.PropertyGridEditors;
using Jalmenex.LibraryGraphDisplay.Controls.PropertyGridEditors.ScreenSelection;
using Jalmenex.LibraryGraphDisplay.Interfaces;
using Jalmenex.LibraryGraphDisplay.Models;
using Jalmenex.LibraryGraphDisplay.Models.Descriptions;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelayGeneral.Interfaces;
using Properties = Jalmenex.LibraryGraphDisplay.Models.Properties;

namespace Jalmenex.LibraryGraphDisplay.ViewModels.PropertyGrid
{
    internal class IntGraphViewModelForPropGrid : ViewModelForPropertyGrid
    {
        public IntGraphViewModelForPropGrid(IControlElement decoratedControl, CommonResources commonResources,
            ISelectVariableDescriptor selectVariableDescriptor, IVisualizationEditorHost host)
            : base(decoratedControl, commonResources, selectVariableDescriptor, host, _hiddenProperties)
        {

        }

        /// <summary>
        /// The six entries are plain strings used exactly as spelled, with no compile-time link to
        /// any property. Because the array is static and read-only, all instances share the same
        /// list, and it is ready before the constructor passes it to the base.
        /// </summary>
        private static readonly IEnumerable<string> _hiddenProperties = new []
        {
            "YDelimetersCount", 
            "DelimeterLenght", 
            "DelimeterThickness", 
            "AxisThickness", 
            "NetThickness", 
            "ValType"
        };
    }
}
