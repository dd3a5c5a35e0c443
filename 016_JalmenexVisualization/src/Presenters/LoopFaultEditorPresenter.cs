/*
 * Supplies a list editor with the loop fault rows and the grid columns that show them. The editor
 * binds to the BindingList it receives, so added rows and cell edits go straight into the caller's
 * list of view models, and each view model writes through to its LoopFault. Columns come out in a
 * fixed order, each named from the display attribute on the matching view model property.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using MVP;
using Jalmenex.General;
using Jalmenex.ExternalInterfaces;

namespace Jalmenex.Visualization.Presenters
{
    internal sealed class LoopFaultEditorPresenter : BaseViewModel, IPropertyListEditorController
    {
        private readonly BindingList<LoopFaultViewModel> _loopFaults;
        private readonly ILabelButtonEditingPresenter _variableCellEditorPresenter;

        public LoopFaultEditorPresenter(BindingList<LoopFaultViewModel> loopFaults, ILabelButtonEditingPresenter variableCellEditorPresenter)
        {
            _loopFaults = loopFaults;
            _variableCellEditorPresenter = variableCellEditorPresenter;
        }

        /// <summary>
        /// Returns the live list rather than a copy, so the grid and this presenter share it.
        /// </summary>
        public IList DataCollection
        { get { return _loopFaults; } }

        public object NullDataValue
        { get { return null; } }

        /// <summary>
        /// A new row starts from a fresh LoopFault whose Text is NullDataValue, that is null, and
        /// the BindingList notifies the bound grid of the addition.
        /// </summary>
        public void AddNewItem()
        { _loopFaults.Add(new LoopFaultViewModel(new Jalmenex.Visualization.Entities.LoopFault() { Text = (string)NullDataValue, })); }

        /// <summary>
        /// Only Text counts as basic, and the comparison is case-sensitive, so "text" would not
        /// match.
        /// </summary>
        public bool IsPropertyBasic(object dataBound, string propertyName)
        { return string.Equals("Text", propertyName, StringComparison.InvariantCulture); }

        /// <summary>
        /// Rows can only be appended through AddNewItem; inserting at a position is not supported.
        /// </summary>
        public void InsertRow(int index, object rowData)
        { throw new NotSupportedException(); }
      
        /// <summary>
        /// This is an iterator, so every enumeration builds new column objects; VariableValue gets
        /// no column.
        /// </summary>
        public IEnumerable<object> GetColumns()
        {
            const string textPropertyName = "Text";
            
            // A FillWeight of 150 against the default of 100 gives this column one and a half
            // shares of the width when the grid fills its columns proportionally.
            yield return new DataGridViewTextBoxColumn
            {
                DefaultCellStyle = { Alignment = DataGridViewContentAlignment.MiddleLeft, },
                FillWeight = 150,
                DataPropertyName = textPropertyName,
                Name = GetDisplayName(textPropertyName),
            };

            const string variableDescriptorPropertyName = "VariableDescriptor";
            // The variable column shares the one cell editor presenter passed to the constructor.
            yield return new VariableDescriptorColumn(_variableCellEditorPresenter)
            {
                DefaultCellStyle = { Alignment = DataGridViewContentAlignment.MiddleCenter, },
                DataPropertyName = variableDescriptorPropertyName,
                Name = GetDisplayName(variableDescriptorPropertyName),
                CellTemplate = new VariableDescriptorCell()
            };

            const string transitionPropertyName = "Transition";
            yield return new DataGridViewTextBoxColumn
            {
                DefaultCellStyle = { Alignment = DataGridViewContentAlignment.MiddleCenter, },
                DataPropertyName = transitionPropertyName,
                Name = GetDisplayName(transitionPropertyName),
            };

            const string commentPropertyName = "Comment";
            yield return new DataGridViewTextBoxColumn
            {
                DefaultCellStyle = { Alignment = DataGridViewContentAlignment.MiddleLeft, },
                DataPropertyName = commentPropertyName,
                Name = GetDisplayName(commentPropertyName),
            };
        }

        private static string GetDisplayName(string propertyName)
        {
            var property = typeof (LoopFaultViewModel).GetProperty(propertyName);
            // OfType also matches attributes derived from DisplayNameAttribute; when there are
            // several, the first one found wins.
            var displayName = property == null ? null : property.GetCustomAttributes(true).OfType<DisplayNameAttribute>().FirstOrDefault();
            // Falls back to the raw name, so an unknown property or one without such an attribute
            // shows its name unchanged, e.g. "Comment".
            return displayName == null ? propertyName : displayName.DisplayName;
        }
    }
}
