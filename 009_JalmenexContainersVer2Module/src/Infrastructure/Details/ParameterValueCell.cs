/*
 * Value cell whose editor depends on the bound ParameterViewModel. GetEditingControlType maps the
 * row's supported value kind to a text box, combo box or date-time editing control.
 * InitializeEditingControl then fills that control from the same row, and ParseFormattedValue
 * reads a combo box selection back directly. The read-only state also comes from the row, so one
 * column can mix editable and locked parameters of different kinds.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Jalmenex.ContainersVer2Module.Infrastructure.Adapters;
using Jalmenex.ContainersVer2Module.ApplicationLayer;
using Jalmenex.ContainersVer2Module.PresentationLayer;

namespace Jalmenex.ContainersVer2Module.Infrastructure.Details;

internal sealed class ParameterValueCell : DataGridViewTextBoxCell
{
    public override void InitializeEditingControl(int rowIndex, object? initialFormattedValue,
        DataGridViewCellStyle dataGridViewCellStyle)
    {
        // Under Mono the text cell's base puts a text box of its own in place of the control the grid created for
        // EditType (as in VariableDescriptorCell), so there it runs only for a text box.
        if (Type.GetType("Mono.Runtime") == null || EditType == typeof(DataGridViewTextBoxEditingControl))
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

        // The control here is the one the grid created for EditType, and a type outside these
        // three throws NotSupportedException.
        switch (DataGridView.EditingControl)
        {
            case DataGridViewTextBoxEditingControl: break;
            case DataGridViewComboBoxEditingControl dataGridViewComboBox:
                SetValueList(dataGridViewComboBox);

                break;
            case DataGridViewDateTimeCellEditingControl dateTimeEditingControl:
                ParameterViewModel parameterViewModel = OwningRow.DataBoundItem as ParameterViewModel ??
                                                        throw new InvalidOperationException();
                dateTimeEditingControl.EditingControlFormattedValue = parameterViewModel.Value;
                // DateTime.Parse uses the current culture and throws FormatException if the bound
                // minimum or maximum string can't be parsed.
                dateTimeEditingControl.MinDate = DateTime.Parse(parameterViewModel.MinValueAsString);
                dateTimeEditingControl.MaxDate = DateTime.Parse(parameterViewModel.MaxValueAsString);

                break;
            default: throw new NotSupportedException();
        }

        return;

        void SetValueList(DataGridViewComboBoxEditingControl dataGridViewEditingControl)
        {
            ParameterViewModel rowViewModel = OwningRow.DataBoundItem as ParameterViewModel ??
                                              throw new InvalidOperationException();

            // DropDownList keeps the user to the listed values, and clearing first stops items
            // from an earlier edit in a reused control from piling up.
            dataGridViewEditingControl.DropDownStyle = ComboBoxStyle.DropDownList;
            dataGridViewEditingControl.FlatStyle = FlatStyle.Flat;
            dataGridViewEditingControl.Items.Clear();
            object[] values = rowViewModel.GetValueList().ToArray();
            dataGridViewEditingControl.Items.AddRange(values);
            // If no list item equals the initial formatted value, SelectedItem becomes null and
            // nothing is shown as selected.
            dataGridViewEditingControl.SelectedItem = values.FirstOrDefault(item => Equals(item, initialFormattedValue));
        }
    }

    public override Type EditType => GetEditingControlType();

    public override Type ValueType => typeof(uint);

    public override Type FormattedValueType => typeof(string);

    public override object? DefaultNewRowValue => null;

    private Type GetEditingControlType()
    {
        var parameterViewModel = (ParameterViewModel?)OwningRow.DataBoundItem;
        // A row with no bound item, such as the new-row placeholder, falls back to the text box
        // cell's own editor type; a bound item of another type makes the cast throw.
        if (parameterViewModel == null) return base.EditType!;

        DataGridCellEditTypeEnum supportedValueList = parameterViewModel.GetSupportedValueList();
        return supportedValueList switch
        {
            DataGridCellEditTypeEnum.Text => typeof(DataGridViewTextBoxEditingControl),
            DataGridCellEditTypeEnum.ValueList => typeof(DataGridViewComboBoxEditingControl),
            DataGridCellEditTypeEnum.DateTime => typeof(DataGridViewDateTimeCellEditingControl),
            _ => throw new ArgumentOutOfRangeException(),
        };
    }

    public override object ParseFormattedValue(object? formattedValue, DataGridViewCellStyle? cellStyle,
        TypeConverter? formattedValueTypeConverter, TypeConverter? valueTypeConverter)
    {
        // While a combo box edits the cell, the selected list object is returned as is, without
        // the converters, so the stored value is exactly what GetValueList produced.
        if (DataGridView.EditingControl is DataGridViewComboBoxEditingControl dataGridViewEditingControl)
        {
            return dataGridViewEditingControl.SelectedItem;
        }

        return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
    }

    public override bool ReadOnly
    {
        // The row's ReadOnly wins whenever a ParameterViewModel is bound; the value stored by the
        // setter only counts for rows bound to something else or to nothing.
        get => IsReadOnly();
        set => base.ReadOnly = value;
    }

    private bool IsReadOnly() =>
        OwningRow.DataBoundItem is ParameterViewModel parameterViewModel ? parameterViewModel.ReadOnly : base.ReadOnly;
}
