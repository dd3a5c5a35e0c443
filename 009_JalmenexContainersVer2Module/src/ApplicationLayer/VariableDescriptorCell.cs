/*
 * A DataGridView text cell that holds an IVariableDescriptor. It displays the descriptor's
 * NameVariable, or a resource text when there is none. Editing goes through a
 * LabelButtonEditingControl, which the owning VariableDescriptorColumn sets up from the row's
 * bound item. When the row is bound to a ParameterViewModel, that model decides whether the cell
 * is read-only.
 */
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Properties;
using Jalmenex.ProgrammableRelay;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Jalmenex.ContainersVer2Module.ApplicationLayer
{
    public sealed class VariableDescriptorCell : DataGridViewTextBoxCell
    {
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            // The cell only works inside a VariableDescriptorColumn; in any other column, starting
            // an edit throws InvalidOperationException.
            var column = OwningColumn as VariableDescriptorColumn;
            if (column == null)
            {
                throw new InvalidOperationException();
            }
            // The cast holds because EditType makes the grid create a LabelButtonEditingControl.
            // The column's setup runs after the base call, so it is applied to the
            // already-initialised control.
            var editor = (LabelButtonEditingControl)DataGridView.EditingControl;
            column.InitializeEditingControl(editor, OwningRow.DataBoundItem);
        }

        public override Type ValueType
        {
            get
            {
                return typeof(IVariableDescriptor);
            }
        }

        public override Type FormattedValueType
        {
            get
            {
                return typeof(IVariableDescriptor);
            }
        }

        public override Type EditType
        {
            get
            {
                return typeof(LabelButtonEditingControl);
            }
        }

        /// <summary>
        /// New rows start with no descriptor, so they show the empty-variable text.
        /// </summary>
        public override object DefaultNewRowValue
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Any value that is not an IVariableDescriptor, including null or DBNull, is formatted as
        /// Resources.EmptyVariable.
        /// </summary>
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            var variable = value as IVariableDescriptor;
            if (variable == null)
            {
                return Resources.EmptyVariable;
            }
            else
            {
                return variable.NameVariable;
            }
        }

        public override bool ReadOnly
        {
            get
            {
                // For ParameterViewModel rows, the result comes only from
                // IsTypeNotSupportedForBinding, so a value assigned through the setter has no
                // effect on them. Other rows fall back to the base flag.
                var parameter = OwningRow.DataBoundItem as ParameterViewModel;
                if(parameter!= null)
                {
                    return parameter.IsTypeNotSupportedForBinding();
                }
                return base.ReadOnly;
            }
            set
            {
                base.ReadOnly = value;
            }
        }
    }
}
