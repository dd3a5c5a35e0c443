/*
 * Grid cell that holds an IVariableDescriptor and displays its NameVariable. It edits the value
 * through a LabelButtonEditingControl that the owning VariableDescriptorColumn prepares for the
 * row's bound item. Whether the cell is read-only follows the bound ParameterViewModel when the
 * row has one.
 */
using System;
using System.Windows.Forms;
using Jalmenex.ContainersVer2Module.Infrastructure.Adapters;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.ContainersVer2Module.Infrastructure.Details
{
    public sealed class VariableDescriptorCell : DataGridViewTextBoxCell
    {
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Under Mono the text cell's base puts a text box of its own in place of the control the grid created for
            // EditType (and the grid itself places that control).
            if (Type.GetType("Mono.Runtime") == null)
                base.InitializeEditingControl(rowIndex, initialFormattedValue,dataGridViewCellStyle);
            
            // The column does the control setup, so a cell placed in any other column type throws
            // InvalidOperationException.
            var column = OwningColumn as VariableDescriptorColumn;
            if(column == null)
            {
                throw new InvalidOperationException();
            }

            // The grid creates its editing control from EditType, so this cast expects that
            // LabelButtonEditingControl instance.
            var editingControl = (LabelButtonEditingControl)DataGridView.EditingControl;
            column.InitializeEditingControl(editingControl, OwningRow.DataBoundItem);
        }

        public override Type ValueType => typeof(IVariableDescriptor);

        public override Type FormattedValueType => typeof(IVariableDescriptor);

        public override Type EditType => typeof(LabelButtonEditingControl);

        public override object DefaultNewRowValue => null;

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
            System.ComponentModel.TypeConverter valueTypeConverter, System.ComponentModel.TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            if (!(value is IVariableDescriptor descriptor))
            {
                // Null or any value that is not a descriptor is shown as the EmptyVariable
                // resource text.
                return Jalmenex.ExternalInterfaces.Properties.Resources.EmptyVariable;
            }
                    
            return descriptor.NameVariable;
        }

        public override bool ReadOnly
        {
            get
            {
                // For a row bound to a ParameterViewModel the result comes only from
                // IsTypeNotSupportedForBinding. The setter therefore changes the result only for
                // other rows.
                return !(OwningRow.DataBoundItem is ParameterViewModel item) ? base.ReadOnly : item.IsTypeNotSupportedForBinding();
            }
            set => base.ReadOnly = value;
        }
    }
}
