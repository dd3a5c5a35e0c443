/*
 * Adds live validation to a DataGridView's cell editing. When an edit begins, the edited cell is
 * remembered. The editing control then gets an error message from the bound row's validator for
 * that column, and the message is refreshed on every text change. CellValidating keeps the user in
 * the cell while the validator rejects the formatted value. Leaving the grid commits the edit, or
 * cancels it when an error is showing. EditingControlShowing relies on CellBeginEdit having fired
 * first, because it throws if no cell was recorded.
 */
using System.Windows.Forms;
using Jalmenex.ExternalInterfaces;

namespace Jalmenex.ContainersVer2Module.PresentationLayer
{
    internal sealed class DataGridEditingCellValidatingBehaviour
    {
        /// <summary>
        /// Set on every CellBeginEdit and not cleared afterwards; GetDataBoundItemValidator reads
        /// it.
        /// </summary>
        private DataGridViewCell _editingCell;
        private readonly ErrorProvider _errorProvider;
        /// <summary>
        /// After CellEndEdit this still refers to the last control shown; only its TextChanged
        /// handler is removed then.
        /// </summary>
        private Control _editingControl;

        public DataGridEditingCellValidatingBehaviour(ErrorProvider errorProvider)
        {
            _editingCell = null;
            _editingControl = null;
            _errorProvider = errorProvider;
        }

        internal void AttachTo(DataGridView dataGridView)
        {
            dataGridView.EditingControlShowing += DataGridViewOnEditingControlShowing;
            // The editing-control event arguments carry the control but no cell position, so the
            // cell is captured here.
            dataGridView.CellBeginEdit += (sender, args) => _editingCell = dataGridView.Rows[args.RowIndex].Cells[args.ColumnIndex];
            dataGridView.CellEndEdit += (sender, args) => DataGridViewOnCellEndEdit();
            dataGridView.CellValidating += DataGridViewOnCellValidating;

            // If no editing control has been shown yet, or an error is showing, the edit is
            // cancelled rather than committed.
            dataGridView.Leave += (sender, args) =>
            {
                if (CanConfirmChanges())
                {
                    dataGridView.EndEdit();
                }
                else
                {
                    dataGridView.CancelEdit();
                }
            };
        }

        private void DataGridViewOnEditingControlShowing(object sender,
            DataGridViewEditingControlShowingEventArgs dataGridViewEditingControlShowingEventArgs)
        {
            if (_editingCell == null)
                throw new System.InvalidOperationException();

            _editingControl = dataGridViewEditingControlShowingEventArgs.Control;
            var dataBoundItemValidator = GetDataBoundItemValidator();
            // A negative padding equal to the icon width draws the error icon inside the control's
            // right edge instead of beside it.
            _errorProvider.SetIconPadding(_editingControl, -_errorProvider.Icon.Width);
            SetError(_editingControl, dataBoundItemValidator);
            // Combo-box editors are not hooked for text changes, so their error is evaluated only
            // once, when the control appears.
            if (!(_editingControl is DataGridViewComboBoxEditingControl))
                _editingControl.TextChanged += OnEditingControlOnTextChanged;
        }

        private void DataGridViewOnCellEndEdit()
        {
            // Clear removes every error this provider has set, not just the one on the current
            // control.
            _errorProvider?.Clear();
            if (_editingControl != null)
                _editingControl.TextChanged -= OnEditingControlOnTextChanged;
        }

        private void OnEditingControlOnTextChanged(object sender, System.EventArgs e)
        {
            var editingControl = (Control)sender;
            var dataBoundItemValidator = GetDataBoundItemValidator();
            SetError(editingControl, dataBoundItemValidator);
        }

        private void DataGridViewOnCellValidating(object sender, DataGridViewCellValidatingEventArgs dataGridViewCellValidatingEventArgs)
        {

            // The cell is taken from the event's row and column, not from _editingCell.
            var editingCell = ((DataGridView)sender).Rows[dataGridViewCellValidatingEventArgs.RowIndex].Cells[dataGridViewCellValidatingEventArgs.ColumnIndex];

            // The bound row item must be a BaseViewModelWithValidation; any other type makes this
            // cast throw InvalidCastException.
            var validatedItem = (MVP.BaseViewModelWithValidation)editingCell.OwningRow.DataBoundItem;
            var validator = validatedItem.GetValidator(editingCell.OwningColumn.DataPropertyName);
            if (validator == null)
                return;

            // Setting Cancel keeps focus in the cell until the formatted value passes its
            // validator.
            dataGridViewCellValidatingEventArgs.Cancel =
                !validator(dataGridViewCellValidatingEventArgs.FormattedValue).IsSuccessful;
        }

        private System.Func<object, ValidationResult> GetDataBoundItemValidator()
        {
            var validatedItem = (MVP.BaseViewModelWithValidation)_editingCell.OwningRow.DataBoundItem;

            return validatedItem.GetValidator(_editingCell.OwningColumn.DataPropertyName);
        }

        private void SetError(Control editingControl, System.Func<object, ValidationResult> validator)
        {
            // With no validator the result is null, and passing a null message to SetError clears
            // the icon.
            var validationResult = validator?.Invoke(editingControl.Text);
            _errorProvider.SetError(editingControl, validationResult?.Message);
        }

        public bool CanConfirmChanges()
        {
            // True only when an editor has been shown and it currently has no error text.
            return _editingControl != null && string.IsNullOrEmpty(_errorProvider.GetError(_editingControl));
        }
    }
}
