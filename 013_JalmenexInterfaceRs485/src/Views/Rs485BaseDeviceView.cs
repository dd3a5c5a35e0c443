/*
 * Base user control for an RS-485 device node that pairs the device presenter with a tree node, a
 * variables view and presenter, and a toolbar. Validation, model updates and the model itself come
 * from the device presenter, while the variables presenter reports address errors. Commands for
 * saving a template and removing the device exist only in master mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Jalmenex.InterfaceRs485.Details;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.InterfaceRs485.Presenters;
using Jalmenex.ExternalInterfaces.Properties;
using ResourcesAlias = Jalmenex.InterfaceRs485.Properties.Resources;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;

namespace Jalmenex.InterfaceRs485.Views
{
	public abstract class Rs485BaseDeviceView : UserControl, INodeContainer
	{
		private readonly Rs485DevicePresenter _presenter;
		private readonly TreeNodeEx _treeNode;
		private IContainer components;

		protected readonly PanelCommands _variablesPanel;
		protected readonly NToolbar _toolBar;
		protected readonly Rs485VariablesView _variablesView;
		protected readonly Rs485VariablesPresenter _variablesPresenter;

		internal Rs485DevicePresenter Presenter => this._presenter;
		[Bindable(true, BindingDirection.TwoWay)]
		public string TreeNodeText
		{
			get
			{
				return _treeNode.Text;
			}
			set
			{
				_treeNode.Text = value;
			}
		}

		/// <summary>
		/// Builds only the empty layout, so the presenter, tree node and variable parts stay null.
		/// </summary>
		protected Rs485BaseDeviceView()
		{
			InitializeComponent();
		}

		protected Rs485BaseDeviceView(
			Rs485DevicePresenter presenter,
			Rs485BaseVariableView variableSettingsView)
			: this()
		{
			_presenter = presenter;
			// _presenter must be set before this call, because GetContextMenuCommands reads its
			// mode. The click handlers read _treeNode when clicked, not now, so they see the node
			// assigned here.
			_treeNode = new TreeNodeEx(this, this.GetContextMenuCommands()) { Text = presenter.Title };
			_variablesPresenter = new Rs485VariablesPresenter(_presenter, variableSettingsView.Presenter);
			_variablesView = new Rs485VariablesView(_variablesPresenter, variableSettingsView) { Dock = DockStyle.Fill };
			_variablesPanel = _variablesView.PanelCommands;
			// The variables panel gets its own toolbar, separate from _toolBar below.
			_variablesPanel.Toolbar = new NToolbar() { BackgroundType = BackgroundType.Solid, HasGripper = false };
			_toolBar = new NToolbar { BackgroundType = BackgroundType.Solid, HasGripper = false };
			// A second call builds a fresh set of commands for the toolbar instead of sharing the
			// tree node's.
			_toolBar.Commands.AddRange(this.GetContextMenuCommands());
			// The parts created here are disposed with the control, in this order.
			this.Disposed += (e, o) =>
			{
				_variablesPanel.Dispose();
				_variablesView.Dispose();
				_variablesPresenter.Dispose();
			};
		}

		public Control TopControl => this;
		public Control Content => _variablesView;
		public void UpdateTreeNodeText()
		{
		}
		public void UpdateModelFromParameters(out string error)
		{
			this._presenter.UpdateModelFromParameters(out error);
		}
		public NTreeNode GetTreeNode()
		{
			return this._treeNode;
		}
		public IModelInfo GetModelInfo()
		{
			return this._presenter.Model;
		}
		/// <summary>
		/// Device errors are checked before variable address errors, and only the first one found
		/// is returned.
		/// </summary>
		public ValidationResult ValidateData()
		{
			if (!String.IsNullOrEmpty(_presenter.Error))
			{
				return new ValidationResult(Resources.String8);
			}
			if (_variablesPresenter.IsError())
			{
				return new ValidationResult(string.Format(Resources.InvalidAddress, _presenter.NameDevice));
			}
			return ValidationResult.Success;
		}
		public NCommand[] GetContextMenuCommands()
		{
			var commands = new List<NCommand>();
			// Outside master mode the array is empty, so neither the tree node nor the toolbar
			// gets commands.
			if (_presenter.Mode == Rs485Mode.Master)
			{
				NCommand saveAsTemplateCommand = new NCommand(new NCommandProperties { Text = ResourcesAlias.SaveAsTemplate });
				saveAsTemplateCommand.Properties.ImageInfo.Image = ResourcesAlias.save_template;
				saveAsTemplateCommand.Click += (e, o) =>
					_presenter.OnSaveAsTemplateCommand(new ShowSaveFileDialog(), new WriteDataToFileService());
				commands.Add(saveAsTemplateCommand);
				var removeDeviceCommand = new NCommand(new NCommandProperties { Text = ResourcesAlias.RemoveDevice });
				removeDeviceCommand.Properties.ImageInfo.Image = Resources.remove_device;
				removeDeviceCommand.Click += (sender, args) => _presenter.RemoveDeviceTreeNode(_treeNode);
				commands.Add(removeDeviceCommand);
			}
			return commands.ToArray();
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.DoubleBuffered = true;
			this.Name = "Rs485BaseDeviceView";
			this.ResumeLayout(false);
		}
	}
}
