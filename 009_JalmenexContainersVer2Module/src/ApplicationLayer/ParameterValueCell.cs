/*
 * Value-column cell whose editor depends on the bound row. GetEditingControlType asks the row's
 * ParameterViewModel for its edit kind and picks a text box, a combo box or a date-time control.
 * InitializeEditingControl then prepares whichever of these the grid created. For combo editing,
 * ParseFormattedValue returns the chosen list item instead of parsing the displayed text.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Jalmenex.ContainersVer2Module.PresentationLayer;

namespace Jalmenex.ContainersVer2Module.ApplicationLayer
{
  internal sealed class ParameterValueCell : DataGridViewTextBoxCell
  {
    public override void InitializeEditingControl(int rowIndex, object initialFormattedValue,
      DataGridViewCellStyle dataGridViewCellStyle)
    {
      base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

      var editingControl = DataGridView.EditingControl;
      // Text editing needs nothing beyond the base setup.
      if (editingControl is DataGridViewTextBoxEditingControl)
      {
        return;
      }

      if (editingControl is DataGridViewComboBoxEditingControl comboBox)
      {
        var viewModel = OwningRow.DataBoundItem as ParameterViewModel ?? throw new InvalidOperationException();
        comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        comboBox.FlatStyle = FlatStyle.Flat;
        comboBox.Items.Clear();
        // The combo lists the view model's values and preselects the one equal to the cell's
        // formatted value. With no match, SelectedItem is set to null and nothing is selected.
        var values = viewModel.GetValueList().ToArray<object>();
        comboBox.Items.AddRange(values);
        comboBox.SelectedItem = values.FirstOrDefault(item => Equals(item, initialFormattedValue));
        return;
      }

      if (editingControl is DataGridViewDateTimeCellEditingControl dateTimeControl)
      {
        var viewModel = OwningRow.DataBoundItem as ParameterViewModel ?? throw new InvalidOperationException();
        // The date bounds come from the view model's min and max strings, parsed with
        // DateTime.Parse. Those strings must be dates that parse in the current culture, or
        // starting an edit throws FormatException.
        dateTimeControl.EditingControlFormattedValue = viewModel.Value;
        dateTimeControl.MinDate = DateTime.Parse(viewModel.MinValueAsString);
        dateTimeControl.MaxDate = DateTime.Parse(viewModel.MaxValueAsString);
        return;
      }

      // Any other editing control type is rejected.
      throw new NotSupportedException();
    }

    public override Type EditType
    {
      get { return GetEditingControlType(); }
    }

    public override Type ValueType
    {
      get { return typeof(uint); }
    }

    public override Type FormattedValueType
    {
      get { return typeof(string); }
    }

    public override object DefaultNewRowValue
    {
      get { return null; }
    }

    private Type GetEditingControlType()
    {
      var viewModel = (ParameterViewModel)OwningRow.DataBoundItem;
      // Without a bound item, the base text-box editor type is used.
      if (viewModel == null)
      {
        return base.EditType;
      }

      switch (viewModel.GetSupportedValueList())
      {
        case DataGridCellEditTypeEnum.Text:
          return typeof(DataGridViewTextBoxEditingControl);
        case DataGridCellEditTypeEnum.ValueList:
          return typeof(DataGridViewComboBoxEditingControl);
        case DataGridCellEditTypeEnum.DateTime:
          return typeof(DataGridViewDateTimeCellEditingControl);
        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle,
      TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
    {
      // While a combo is the active editor, the selected item itself becomes the cell value,
      // whatever the formatted text is.
      var comboBox = DataGridView.EditingControl as DataGridViewComboBoxEditingControl;
      if (comboBox != null)
      {
        return comboBox.SelectedItem;
      }

      return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
    }
  }
}
