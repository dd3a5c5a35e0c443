/*
 * Property-grid view model for a slider element that adds nothing of its own. It forwards its four
 * constructor arguments to the base class and, unlike the label view model, passes no list of
 * property names.
 */
using Jalmenex.General;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Controls.PropertyGridEditors;
using Jalmenex.ProgrammableRelay;
using System.Drawing.Design;
using Jalmenex.LibraryGraphDisplay.Models;
using Jalmenex.LibraryGraphDisplay.Models.Properties.PropertyConverters;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.LibraryGraphDisplay.Models.Properties;
using Jalmenex.ProgrammableRelayGeneral.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.ViewModels.PropertyGrid
{
  class SliderViewModelForPropGrid : ViewModelForPropertyGrid
  {
    /// <summary>
    /// All behaviour comes from the base class; the body is empty.
    /// </summary>
    public SliderViewModelForPropGrid(IControlElement decoratedControl, CommonResources commonResources, ISelectVariableDescriptor selectVariableDescriptor, IVisualizationEditorHost host) : base(decoratedControl, commonResources, selectVariableDescriptor, host)
    {

    }    
  }
}
