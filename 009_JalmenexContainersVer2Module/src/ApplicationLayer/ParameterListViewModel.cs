/*
 * Wraps a parameters catalog model for a grid view. The constructor builds one ParameterViewModel
 * per catalog parameter into a SourceList, and the grid columns from GetColumns bind to those
 * items through their UnitName and Value properties. Selecting a row goes through
 * SelectedParameter, which moves a PropertyChanged subscription to the new item so that
 * SelectedParameterName and AttributesValueText stay current for bound controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using MVP;
using Jalmenex.ContainersVer2Module.Entities;
using Jalmenex.DeviceContainersVer2.Entities;
using Jalmenex.DeviceContainersVer2.ValueObjects;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;

namespace Jalmenex.ContainersVer2Module.ApplicationLayer
{
  public sealed class ParameterListViewModel : BaseViewModelWithValidation
  {
    private readonly IParametersContainerModuleHost _host;
    private readonly ParametersCatalogModel _model;
    private readonly SourceList<ParameterViewModel> _parameterViewModels;
    private ParameterViewModel _selectedParameter;

    public string CatalogName
    {
      get { return _model.Catalog.DisplayName; }
    }

    /// <summary>
    /// The setter detaches the handler from the previous item before attaching it to the new one,
    /// so an item that is no longer selected cannot raise SelectedParameterName. Setting null
    /// leaves no subscription at all.
    /// </summary>
    public ParameterViewModel SelectedParameter
    {
      get { return _selectedParameter; }
      set
      {
        if (_selectedParameter != null)
        {
          _selectedParameter.PropertyChanged -= SelectedParameterOnPropertyChanged;
        }

        _selectedParameter = value;

        if (value != null)
        {
          _selectedParameter.PropertyChanged += SelectedParameterOnPropertyChanged;
        }

        // Both dependent properties are announced here; SelectedParameterName is also raised when
        // the selected item's UnitName changes.
        OnPropertyChanged("AttributesValueText");
        OnPropertyChanged("SelectedParameterName");
      }
    }

    private void SelectedParameterOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
    {
      if (propertyChangedEventArgs.PropertyName == "UnitName")
      {
        OnPropertyChanged("SelectedParameterName");
      }
    }

    public string SelectedParameterName
    {
      // Empty when nothing is selected, or when the selected item's UnitName is null.
      get { return _selectedParameter?.UnitName ?? string.Empty; }
    }

    public SourceList<ParameterViewModel> ParameterViewModels
    {
      get { return _parameterViewModels; }
    }

    public string AttributesValueText
    {
      get
      {
        if (_selectedParameter == null)
        {
          return string.Empty;
        }

        return _selectedParameter.GetAttributesFormattedText();
      }
    }

    public ParameterListViewModel(ParametersCatalogModel model, IParametersContainerModuleHost host)
    {
      _host = host ?? throw new ArgumentNullException(nameof(host));
      _model = model ?? throw new ArgumentNullException(nameof(model));
      // Each view model receives the catalog model together with the text that
      // CreateParameterViewModel resolves for its parameter.
      _parameterViewModels = new SourceList<ParameterViewModel>(
        model.GetParameters().Select(item => CreateParameterViewModel(item, model)));
    }

    private static ParameterViewModel CreateParameterViewModel(Parameter parameter, ParametersCatalogModel model)
    {
      // Parameters whose display type is EnumValuePointer get no catalog string. For the others,
      // the string looked up by StringNumber has its surrounding double quotes trimmed, so
      // "\"Mode\"" becomes Mode, and a missing string stays null.
      var stringValue = parameter.DisplayType.Type != typeof(EnumValuePointer)
        ? model.GetStringByNumber(parameter.StringNumber)?.Trim('"')
        : null;
      return new ParameterViewModel(parameter, model, stringValue);
    }

    internal IModelInfo GetModelInfo()
    {
      return _model;
    }

    internal IEnumerable<DataGridViewColumn> GetColumns()
    {
      const string unitNameProperty = "UnitName";
      // FillWeight 150 against the value column's default of 100 gives the unit name column 60% of
      // the width when the grid fills its columns. Name and DataPropertyName both equal the bound
      // property name, which GetDisplayName also uses for the header.
      yield return new DataGridViewColumn(new ParameterUnitNameCell())
      {
        DefaultCellStyle = {Alignment = DataGridViewContentAlignment.MiddleLeft},
        FillWeight = 150f,
        DataPropertyName = unitNameProperty,
        Name = unitNameProperty,
        HeaderText = GetDisplayName(unitNameProperty)
      };

      const string valueProperty = "Value";
      yield return new DataGridViewColumn(new ParameterValueCell())
      {
        DefaultCellStyle = {Alignment = DataGridViewContentAlignment.MiddleCenter},
        DataPropertyName = valueProperty,
        Name = valueProperty,
        HeaderText = GetDisplayName(valueProperty)
      };
    }

    /// <summary>
    /// Reads DisplayNameAttribute, including inherited attributes, from the ParameterViewModel
    /// property of that name. With no such property or attribute, the header falls back to the raw
    /// name, for example "Value".
    /// </summary>
    private static string GetDisplayName(string propertyName)
    {
      var property = typeof(ParameterViewModel).GetProperty(propertyName);
      var attribute = property?.GetCustomAttributes(true).OfType<DisplayNameAttribute>().FirstOrDefault();
      if (attribute == null)
      {
        return propertyName;
      }

      return attribute.DisplayName;
    }
  }
}
