/*
 * Grid text cell for the unit name column whose values are plain strings. When editing starts, the
 * text box is filled with the row item's Name rather than the displayed formatted value, so the
 * user edits the name itself.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Jalmenex.ContainersVer2Module.ApplicationLayer
{
  public class ParameterUnitNameCell : DataGridViewTextBoxCell
  {
    public override void InitializeEditingControl(int rowIndex, object initialFormattedValue,
      DataGridViewCellStyle dataGridViewCellStyle)
    {
      base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
      // The cast assumes the row is bound to a ParameterViewModel; any other bound item throws
      // InvalidCastException here.
      var viewModel = (ParameterViewModel)OwningRow.DataBoundItem;
      DataGridView.EditingControl.Text = viewModel.Name;
    }

    public override Type EditType
    {
      get { return typeof(DataGridViewTextBoxEditingControl); }
    }

    public override Type ValueType
    {
      get { return typeof(string); }
    }

    public override Type FormattedValueType
    {
      get { return typeof(string); }
    }

    public override object DefaultNewRowValue
    {
      get { return null; }
    }

    public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle,
      TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
    {
      // String input is passed back unchanged, and anything else is left to the base parsing.
      var text = formattedValue as string;
      if (text != null)
      {
        return text;
      }

      return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
    }
  }
}
