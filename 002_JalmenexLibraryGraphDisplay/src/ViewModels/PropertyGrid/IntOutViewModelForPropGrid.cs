/*
 * Builds the property-grid view model for an integer output element by forwarding its arguments to
 * the shared base with a static list of property names to hide. It adds no members of its own.
 */
using System.Collections.Generic;
using System.Drawing.Design;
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
    internal class IntOutViewModelForPropGrid : ViewModelForPropertyGrid
    {
        public IntOutViewModelForPropGrid(IControlElement decoratedControl, CommonResources commonResources,
            ISelectVariableDescriptor selectVariableDescriptor, IVisualizationEditorHost host)
            : base(decoratedControl, commonResources, selectVariableDescriptor, host, _hiddenProperties)
        {

        }
        /// <summary>
        /// Hides Height and ValType. The trailing comma after the last entry is allowed in a C#
        /// array initializer and adds no element.
        /// </summary>
        private static readonly IEnumerable<string> _hiddenProperties = new [] { 
            "Height",
            "ValType", 
        };
    }
}
