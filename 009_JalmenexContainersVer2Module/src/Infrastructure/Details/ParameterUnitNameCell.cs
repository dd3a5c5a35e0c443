/*
 * Text cell for the unit-name column whose value passes through as a plain string, while the
 * editing text is taken from the row's Name rather than from the cell's own value.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Jalmenex.ContainersVer2Module.Infrastructure.Adapters;

namespace Jalmenex.ContainersVer2Module.Infrastructure.Details;

public class ParameterUnitNameCell : DataGridViewTextBoxCell
{
    public override void InitializeEditingControl(int rowIndex, object? initialFormattedValue,
        DataGridViewCellStyle dataGridViewCellStyle)
    {
        base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

        // The hard cast throws if the row is bound to anything other than a ParameterViewModel.
        var parameterViewModel = (ParameterViewModel)OwningRow.DataBoundItem;
        DataGridView.EditingControl!.Text = parameterViewModel.Name;
    }

    public override Type? EditType => null;

    public override Type ValueType => typeof(string);

    public override Type FormattedValueType => typeof(string);

    public override object? DefaultNewRowValue => null;

    public override object ParseFormattedValue(object? formattedValue, DataGridViewCellStyle? cellStyle,
        TypeConverter? formattedValueTypeConverter, TypeConverter? valueTypeConverter)
    {
        // Any string, including an empty one, is returned unchanged; other inputs go to the base
        // conversion.
        if (formattedValue is string name)
        {
            return name;
        }

        return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
    }
}
