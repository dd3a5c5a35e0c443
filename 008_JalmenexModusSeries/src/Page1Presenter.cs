/*
 * Presents a module picker with two grids: one of available modules and one ordered list of
 * selected modules, each with a 1-based slot number in column 0. The constructor wires the view's
 * events, and View_Load fills both grids from a three-element array in View.Tag. Adding, deleting
 * and moving rows all act on the selected grid. The slot cells keep its order: moves swap slot
 * values and re-sort by column 0, and deletes renumber slots from 1. Each row's Tag holds its
 * module object, which the description display reads back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Jalmenex.ExternalInterfaces;
using Jalmenex.General;
using MVP;
namespace Jalmenex.ModusSeries
{
    class Page1Presenter : BasePresenter<IPage1View>
    {
        #region Руководитель

        #region Методы

        public Page1Presenter(IPage1View view) : base (view)
        {
            View.AddingItem += new EventHandler<ObjectEventArgs>(View_AddingItem);
            View.DeletingItem += new EventHandler<ObjectEventArgs>(View_DeletingItem);
            View.Load += new EventHandler(View_Load);
            View.MovingUp += new EventHandler(View_MovingUp);
            View.MovingDown += new EventHandler(View_MovingDown);
            View.ModuleSelectionChanged += new EventHandler(View_ModuleSelectionChanged);
        }

        #endregion

        #region Обработчики событий

        void View_ModuleSelectionChanged(object sender, EventArgs e)
        {
            // Expects a selected row. When none is selected, the description is left as it is.
            if (View.ListModule.SelectedRows.Count == 0)
            {
                return;
            }
            // Only a row whose Tag is an IModuleDescription updates the description;
            // AddModuleToList puts the module itself in each available row's Tag.
            IModuleDescription module = (View.ListModule.SelectedRows[0]).Tag as IModuleDescription;
            if (module != null)
            {
                View.SetDescription(module.Description);
            }
        }

        void View_Load(object sender, EventArgs e)
        {
            // View.Tag is expected as object[] with available modules at 0, preselected modules at
            // 1 and the maximum module count at 2; anything else leaves both grids empty.
            object[] tag = View.Tag as object[];
            if (tag == null)
            {
                return;
            }

            ICollection list_module = tag[0] as ICollection;
            if (list_module != null)
            {
                foreach (IModuleDescription module in list_module)
                {
                    AddModuleToList(module);
                }
            }

            try
            {
                // Convert turns null into 0, and a value it cannot convert leaves the limit as it
                // was. The limit is set before the preselected modules are added, so each
                // UpdateForm call they trigger already sees it.
                View.SetMaxModuleCount(Convert.ToInt32(tag[2], CultureInfo.CurrentCulture));
            }
            catch (ArgumentException)
            {
            }
            catch (FormatException)
            {
            }
            catch (OverflowException)
            {
            }

            list_module = tag[1] as ICollection;
            if (list_module != null)
            {
                foreach (IModuleDescription module in list_module)
                {
                    AddModuleToListSelected(module);
                }
            }
        }

        void View_MovingDown(object sender, EventArgs e)
        {
            // Negated indexes make the list yield the lowest row first. With A at index 2 and B at
            // 3 selected above C at 4, B swaps with C and then A swaps with C, giving C, A, B;
            // top-down, A would swap with B and B would then swap back.
            SortedList<int, DataGridViewRow> sorted = new SortedList<int, DataGridViewRow>(View.ListSelectedModule.SelectedRows.Count);

            foreach (DataGridViewRow row in View.ListSelectedModule.SelectedRows)
            {
                sorted[-row.Index] = row;
            }

            foreach (DataGridViewRow row in sorted.Values)
            {
                // row.Index is read after any earlier Sort, so it is the row's current place; the
                // last row is not moved.
                if(row.Index < View.ListSelectedModule.Rows.Count - 1)
                {
                    DataGridViewRow current_row = View.ListSelectedModule.Rows[row.Index + 1];
                    // Slot cells must hold int values or the cast throws. Swapping the two slot
                    // values and sorting ascending on column 0 exchanges the rows, e.g. slots 3
                    // and 4 become 4 and 3.
                    int slot = (int)current_row.Cells[0].Value;
                    current_row.Cells[0].Value = slot - 1;

                    slot = (int)row.Cells[0].Value;
                    row.Cells[0].Value = slot + 1;
                    View.ListSelectedModule.Sort(View.ListSelectedModule.Columns[0], ListSortDirection.Ascending);
                }
            }
        }

        void View_MovingUp(object sender, EventArgs e)
        {
            // Ascending keys give top-down order, the mirror of View_MovingDown: with X at 1 and
            // selected A at 2 and B at 3, A swaps with X and then B with X, giving A, B, X.
            SortedList<int, DataGridViewRow> sorted = new SortedList<int, DataGridViewRow>(View.ListSelectedModule.SelectedRows.Count);

            foreach (DataGridViewRow row in View.ListSelectedModule.SelectedRows)
            {
                sorted[row.Index] = row;
            }

            foreach (DataGridViewRow row in sorted.Values)
            {
                // The first row is not moved up.
                if(row.Index > 0)
                {
                    DataGridViewRow current_row = View.ListSelectedModule.Rows[row.Index - 1];
                    int slot = (int)current_row.Cells[0].Value;
                    current_row.Cells[0].Value = slot + 1;

                    slot = (int)row.Cells[0].Value;
                    row.Cells[0].Value = slot - 1;
                    View.ListSelectedModule.Sort(View.ListSelectedModule.Columns[0], ListSortDirection.Ascending);
                }
            }
        }

        void View_DeletingItem(object sender, ObjectEventArgs e)
        {
            // e.Tag is either a collection of rows or a single row.
            ICollection remove_rows = e.Tag as ICollection;
            if (remove_rows != null)
            {
                foreach (DataGridViewRow row in remove_rows)
                {
                    View.ListSelectedModule.Rows.Remove(row);
                }
            }
            else
            {
                View.ListSelectedModule.Rows.Remove(e.Tag as DataGridViewRow);
            }

            // Renumbering keeps slots contiguous, which the adjacent swaps in the move handlers
            // depend on: slots 1, 2, 3, 4 with slot 2 deleted become 1, 2, 3 rather than 1, 3, 4.
            int index = 1;
            foreach (DataGridViewRow item_row in View.ListSelectedModule.Rows)
            {
                item_row.Cells[0].Value = index;
                index++;
            }
            View.UpdateForm();
        }

        void View_AddingItem(object sender, ObjectEventArgs e)
        {
            // e.Tag must implement ICloneable; the selected row gets the result of Clone, not the
            // object passed in.
            ICloneable module = e.Tag as ICloneable; 
            AddModuleToListSelected(module.Clone()); 
        }

        void AddModuleToList(IModuleDescription module)
        {
            DataGridViewRow row = new DataGridViewRow();
            // Cells follow the available grid's column order: module, input count, output count.
            row.CreateCells(View.ListModule, new object[] { module, module.InputCount, module.OutputCount });
            row.Cells[0].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
            row.Tag = module;
            this.View.ListModule.Rows.Add(row);
        }

        void AddModuleToListSelected(object module)
        {
            DataGridViewRow row = new DataGridViewRow();
            // The new slot is one past the row count, e.g. 3 rows give slot 4, matching the
            // numbering View_DeletingItem keeps.
            int index = View.ListSelectedModule.Rows.Count + 1;
            row.CreateCells(View.ListSelectedModule, new object[]{ index, module});
            row.Cells[1].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
            row.Tag = module;
            this.View.ListSelectedModule.Rows.Add(row);
            // UpdateForm runs after every single add, including each one made during View_Load.
            View.UpdateForm();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // New delegates over the same method and target compare equal to those added in
                // the constructor, so these calls remove them.
                View.AddingItem -= new EventHandler<ObjectEventArgs>(View_AddingItem);
                View.DeletingItem -= new EventHandler<ObjectEventArgs>(View_DeletingItem);
                View.Load -= new EventHandler(View_Load);
                View.MovingUp -= new EventHandler(View_MovingUp);
                View.MovingDown -= new EventHandler(View_MovingDown);
            }

            base.Dispose(disposing);
        }

        #endregion

        #endregion
    }
}
