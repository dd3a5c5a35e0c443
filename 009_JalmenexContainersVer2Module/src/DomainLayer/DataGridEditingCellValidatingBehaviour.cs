/*
 * Ties validation of the cell being edited in a DataGridView to the validators of its row's view
 * model. CellBeginEdit records the cell. EditingControlShowing looks up the validator for that
 * column's DataPropertyName and shows its message on the editing control through the
 * ErrorProvider. For text editors it re-runs the validator on every text change. CellEndEdit
 * detaches that handler and clears the errors, and CellValidating refuses the commit when the
 * formatted value fails. Every bound row item is cast to MVP.BaseViewModelWithValidation, so the
 * grid must be bound to such view models.
 */
using System.Windows.Forms;
using Jalmenex.ExternalInterfaces;
using System;
namespace Jalmenex.ContainersVer2Module.DomainLayer
{
    internal sealed class DataGridEditingCellValidatingBehaviour
    {
        internal static void AttachTo(DataGridView dataGridView, ErrorProvider errorProvider)
        {
            // These captured locals are the state shared by all the handlers below. CellBeginEdit
            // sets editingCell before the editing control is shown, and EditingControlShowing
            // depends on that order.
            DataGridViewCell editingCell = null;
            Action detachTextChanged = null;
            dataGridView.EditingControlShowing += (sender, args) =>
            {
                if (editingCell == null)
                {
                    throw new InvalidOperationException();
                }
                var viewModel = (MVP.BaseViewModelWithValidation)editingCell.OwningRow.DataBoundItem;
                var editingControl = args.Control;
                // A negative padding equal to the icon width draws the error icon inside the
                // control's right edge rather than beyond it.
                errorProvider.SetIconPadding(editingControl, -errorProvider.Icon.Width);
                var validator = viewModel.GetValidator(editingCell.OwningColumn.DataPropertyName);
                errorProvider.SetError(editingControl, validator?.Invoke(editingControl.Text).Message);
                // Combo-box editors only get the message computed when they are shown. They are
                // not re-validated as their text changes.
                if (!(editingControl is DataGridViewComboBoxEditingControl))
                {
                    EventHandler textChangedHandler = (o, eventArgs) =>
                    {
                        var control = (Control)o;
                        errorProvider.SetError(control, validator?.Invoke(control.Text).Message);
                    };
                    // Any handler left from an earlier show is removed before subscribing, so a
                    // reused editing control does not collect duplicate TextChanged handlers.
                    detachTextChanged?.Invoke();
                    editingControl.TextChanged += textChangedHandler;
                    // Editing controls are reused between cells, so the handler is detached when
                    // editing ends or the control is disposed.
                    EventHandler disposedHandler = (o, _) =>
                    {
                        editingControl.TextChanged -= textChangedHandler;
                    };
                    editingControl.Disposed += disposedHandler;
                    detachTextChanged = () =>
                    {
                        editingControl.TextChanged -= textChangedHandler;
                        editingControl.Disposed -= disposedHandler;
                    };
                }
            };
            dataGridView.CellBeginEdit += (sender, args) => 
                editingCell = dataGridView.Rows[args.RowIndex].Cells[args.ColumnIndex];
            dataGridView.CellEndEdit += (sender, args) =>
            {
                detachTextChanged?.Invoke();
                detachTextChanged = null;
                errorProvider?.Clear();
            };
            dataGridView.CellValidating += (sender, args) =>
            {
                var cell = dataGridView.Rows[args.RowIndex].Cells[args.ColumnIndex];
                var validator = ((MVP.BaseViewModelWithValidation)cell.OwningRow.DataBoundItem).GetValidator(cell.OwningColumn.DataPropertyName);
                if (validator == null)
                {
                    return;
                }
                // Setting Cancel keeps the cell in edit mode while the validator reports failure.
                // Columns without a validator commit freely through the early return above.
                args.Cancel = !validator.Invoke(args.FormattedValue).Success;
            };
        }
    }
}
