/*
 * Property-grid view model for a label element; it adds no behaviour of its own and only passes
 * the base class a fixed list of three property names: Height, Width and StringCount.
 */
using Jalmenex.General;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Controls.PropertyGridEditors;
using Jalmenex.ProgrammableRelay;
using System.Collections.Generic;
using System.Drawing.Design;
using Jalmenex.LibraryGraphDisplay.Models;
using Jalmenex.LibraryGraphDisplay.Models.Properties.PropertyConverters;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.LibraryGraphDisplay.Models.Properties;
using Jalmenex.ProgrammableRelayGeneral.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.ViewModels.PropertyGrid
{
  class LabelViewModelForPropGrid : ViewModelForPropertyGrid
  {
    /// <summary>
    /// Static, so the array is created once and every label view model passes the same reference to
    /// the base constructor.
    /// </summary>
    private static readonly IEnumerable<string> _hiddenProperties = new[] { "Height", "Width", "StringCount" };

    public LabelViewModelForPropGrid(IControlElement decoratedControl, CommonResources commonResources, ISelectVariableDescriptor selectVariableDescriptor, IVisualizationEditorHost host) : base(decoratedControl, commonResources, selectVariableDescriptor, host, _hiddenProperties)
    {

    }
  }
}
