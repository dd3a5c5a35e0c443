/*
 * Fills a grid from the module collection in View.Tag each time the page is activated, and shows
 * the settings of the selected module. Clearing the rows before refilling means stepping back and
 * forward again does not duplicate them. On a selection change, the module's parameter list is
 * wrapped in ParameterProperties for the view. No selection, or a module without parameters,
 * passes null instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Jalmenex.ExternalInterfaces;
using Jalmenex.General;
using MVP;
namespace Jalmenex.ModusSeries
{
    class Page2Presenter : BasePresenter<IPage2View>
    {
        #region Методы

        public Page2Presenter(IPage2View view) : base(view)
        {
            View.Activated += new EventHandler(View_Activated);
            View.SelectionModuleChanged += new EventHandler(View_SelectionModuleChanged);
        }

        #endregion

        #region Обработчики событий

        void View_Activated(object sender, EventArgs e)
        {
            View.ListModule.Rows.Clear();
            ICollection list_module = View.Tag as ICollection;
            if (list_module != null)
            {
                foreach (IModuleDescription module in list_module)
                {
                    AddModuleToList(module);
                }
            }
        }

        void View_SelectionModuleChanged(object sender, EventArgs e)
        {
            if (View.ListModule.SelectedRows.Count <= 0)
            {
                View.ShowParameters(null);
                return;
            }
            IModuleDescription module = (View.ListModule.SelectedRows[0]).Tag as IModuleDescription;
            // A row Tag that is not an IModuleDescription gives a null module, and null is then
            // shown.
            List<IParameterInfoEx> list = module?.GetListParametersIni();

            View.ShowParameters(module != null && list.Count > 0 ? new ParameterProperties(list) : (object)null);
        }

        void AddModuleToList(object module)
        {
            DataGridViewRow row = new DataGridViewRow();
            // Slots count from 1 in the order of View.Tag, e.g. the third module gets slot 3.
            int index = View.ListModule.Rows.Count + 1;
            row.CreateCells(View.ListModule, new object[] { index, module });
            row.Cells[1].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
            row.Tag = module;
            this.View.ListModule.Rows.Add(row);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // New delegates over the same method and target compare equal to the ones added in
                // the constructor, so these calls detach them.
                View.Activated -= new EventHandler(View_Activated);
                View.SelectionModuleChanged -= new EventHandler(View_SelectionModuleChanged);
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
