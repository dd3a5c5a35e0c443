/*
 * Grid cell whose value is an IVariableDescriptor, shown as its variable name and edited through a
 * LabelButtonEditingControl. When editing starts, the cell asks its VariableDescriptorColumn to
 * give the editing control a presenter built from the row's bound item.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.ExternalInterfaces
{
    public sealed class VariableDescriptorCell : DataGridViewTextBoxCell
    {
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            var column = OwningColumn as VariableDescriptorColumn;
            // The cell works only inside a VariableDescriptorColumn, because the presenter comes
            // from that column.
            if (column == null)
            {
                throw new InvalidOperationException();
            }
            // The cast relies on EditType below, which makes the grid host a
            // LabelButtonEditingControl.
            var control = (LabelButtonEditingControl)DataGridView.EditingControl;
            column.InitializeEditingControl(control, OwningRow.DataBoundItem);
        }

        public override Type ValueType => typeof(IVariableDescriptor);

        public override Type FormattedValueType => typeof(IVariableDescriptor);

        public override Type EditType => typeof(LabelButtonEditingControl);

        public override object DefaultNewRowValue => null;

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
                                                    TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter,
                                                    DataGridViewDataErrorContexts context)
        {
            var variableDescriptor = value as IVariableDescriptor;
            // Null, or any value that is not a descriptor, shows the EmptyVariable resource text
            // instead.
            if (variableDescriptor == null)
            {
                return Properties.Resources.EmptyVariable;
            }

            return variableDescriptor.NameVariable;
        }
    }
}
