/*
 * Grid column that owns the presenter factory; it requires a non-null factory and builds a new
 * presenter from the row's bound item each time a cell starts editing.
 */
using System;
using System.Windows.Forms;

namespace Jalmenex.ExternalInterfaces
{
    public sealed class VariableDescriptorColumn : DataGridViewColumn
    {
        private readonly ILabelButtonEditingPresenterFactory _presenterFactory;

        public VariableDescriptorColumn(ILabelButtonEditingPresenterFactory presenterFactory)
        {
            _presenterFactory = presenterFactory ?? throw new ArgumentNullException(nameof(presenterFactory));
        }

        public void InitializeEditingControl(LabelButtonEditingControl control, object dataBoundItem)
        {
            control.Presenter = _presenterFactory.Create(dataBoundItem);
        }
    }
}
