/*
 * Builds the property-grid view model for a circle element by passing its arguments straight to
 * the shared base, together with the names of properties to keep out of the grid.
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
    internal class CircleViewModelForPropGrid : ViewModelForPropertyGrid
    {
        public CircleViewModelForPropGrid(IControlElement decoratedControl, CommonResources commonResources,
            ISelectVariableDescriptor selectVariableDescriptor, IVisualizationEditorHost host)
            : base(decoratedControl, commonResources, selectVariableDescriptor, host, _hiddenProperties)
        {
            
        }

        /// <summary>
        /// Height and Width are the two names hidden. Because the list is static and read-only,
        /// every circle view model shares the same array.
        /// </summary>
        private static readonly IEnumerable<string> _hiddenProperties = new [] { "Height", "Width" };
    }
}
