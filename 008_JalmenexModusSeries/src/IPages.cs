/*
 * Two view contracts for wizard pages: one with two module grids and events for selection changes,
 * moving entries up or down, and adding or deleting items; the other lists modules, reports
 * activation and shows parameters for an object.
 */
using System;
using System.Windows.Forms;
using Jalmenex.ExternalInterfaces;

namespace Jalmenex.ModusSeries
{
	internal interface IPage1View
	{
		event System.EventHandler ModuleSelectionChanged;
		event System.EventHandler Load;
		event System.EventHandler MovingDown;
		event System.EventHandler MovingUp;
		/// <summary>
		/// Adding and deleting pass their subject through ObjectEventArgs rather than plain
		/// EventArgs.
		/// </summary>
		event EventHandler <ObjectEventArgs>AddingItem;
		event EventHandler <ObjectEventArgs>DeletingItem;
        Nevron.UI.WinForm.Controls.NDataGridView ListModule { get; }
        Nevron.UI.WinForm.Controls.NDataGridView ListSelectedModule { get; }
        object  Tag { get; set; }
		void UpdateForm();
		void SetMaxModuleCount(int max);
		void SetDescription(string text);

	}

	internal interface IPage2View
	{
		event System.EventHandler SelectionModuleChanged;
		event System.EventHandler Activated;
		object  Tag { get; set; }
        Nevron.UI.WinForm.Controls.NDataGridView ListModule { get; }

		void ShowParameters(object obj);
	}
}
