/*
 * A WinForms control that edits a screen transition: the target screen (picked from a list or
 * taken from a variable) and the trigger (a device button event or a variable change). The
 * presenter constructor binds the radio buttons two-way to boolean presenter properties. It binds
 * the Enabled state of each matching input to the same properties. The two combo boxes are filled
 * and preselected from the presenter's current values, and their selections are written back only
 * in OnLeave.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Nevron.Diagram;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ProgrammableRelay;
using Jalmenex.Visualization.Presenters;

namespace Jalmenex.Visualization.Views
{
    [Obsolete("На данный момент следует использовать TransitionEditDialog")]
    public class TransitionEditView : UserControl
    {
        /// <summary>
        /// Stays null after the parameterless constructor; the presenter constructor creates it so
        /// that the BindingSource is disposed with the control.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Nevron.UI.WinForm.Controls.NComboBox comboScreens;
        private Nevron.UI.WinForm.Controls.NRadioButton _radioButtonConst;
        private Nevron.UI.WinForm.Controls.NRadioButton _radioButtonVariable;
        private Nevron.UI.WinForm.Controls.NTextBox textVariableScreen;
        private Nevron.UI.WinForm.Controls.NButton buttonVariableScreen;
        private Nevron.UI.WinForm.Controls.NGroupBox nGroupBox1;
        private Nevron.UI.WinForm.Controls.NGroupBox nGroupBox2;
        private Nevron.UI.WinForm.Controls.NRadioButton radioVariableEvents;
        private Nevron.UI.WinForm.Controls.NRadioButton radioButtonEvents;
        private System.Windows.Forms.Label label1;
        private Nevron.UI.WinForm.Controls.NButton buttonVariableTransition;
        private Nevron.UI.WinForm.Controls.NComboBox comboButtonEvents;
        private Nevron.UI.WinForm.Controls.NTextBox textVariableTransition;

        /// <summary>
        /// Assigned only by the presenter constructor and read back in OnLeave.
        /// </summary>
        private readonly TransitionEditPresenter _presenter;

		protected override void Dispose(bool disposing)
		{
			// The null check covers controls built with the parameterless constructor, which never
			// create components.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.comboScreens = new Nevron.UI.WinForm.Controls.NComboBox();
			this._radioButtonConst = new Nevron.UI.WinForm.Controls.NRadioButton();
			this._radioButtonVariable = new Nevron.UI.WinForm.Controls.NRadioButton();
			this.textVariableScreen = new Nevron.UI.WinForm.Controls.NTextBox();
			this.buttonVariableScreen = new Nevron.UI.WinForm.Controls.NButton();
			this.nGroupBox1 = new Nevron.UI.WinForm.Controls.NGroupBox();
			this.nGroupBox2 = new Nevron.UI.WinForm.Controls.NGroupBox();
			this.radioButtonEvents = new Nevron.UI.WinForm.Controls.NRadioButton();
			this.radioVariableEvents = new Nevron.UI.WinForm.Controls.NRadioButton();
			this.comboButtonEvents = new Nevron.UI.WinForm.Controls.NComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.textVariableTransition = new Nevron.UI.WinForm.Controls.NTextBox();
			this.buttonVariableTransition = new Nevron.UI.WinForm.Controls.NButton();
			this.nGroupBox1.SuspendLayout();
			this.nGroupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// comboScreens
			// 
			this.comboScreens.ListProperties.ColumnOnLeft = false;
			this.comboScreens.Location = new System.Drawing.Point(120, 17);
			this.comboScreens.Name = "comboScreens";
			this.comboScreens.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Blue;
			this.comboScreens.Palette.BlendStyle = Nevron.UI.BlendStyle.Default;
			this.comboScreens.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
			this.comboScreens.Size = new System.Drawing.Size(178, 20);
			this.comboScreens.TabIndex = 1;
			this.comboScreens.Text = "nComboBox1";
			// 
			// _radioButtonConst
			// 
			this._radioButtonConst.AutoSize = true;
			this._radioButtonConst.ButtonProperties.BorderOffset = 2;
			this._radioButtonConst.Location = new System.Drawing.Point(7, 19);
			this._radioButtonConst.Name = "_radioButtonConst";
			this._radioButtonConst.Size = new System.Drawing.Size(107, 17);
			this._radioButtonConst.TabIndex = 2;
			this._radioButtonConst.Text = "Список экранов";
			this._radioButtonConst.TransparentBackground = true;
			this._radioButtonConst.UseVisualStyleBackColor = false;
			// 
			// _radioButtonVariable
			// 
			this._radioButtonVariable.AutoSize = true;
			this._radioButtonVariable.ButtonProperties.BorderOffset = 2;
			this._radioButtonVariable.Location = new System.Drawing.Point(7, 43);
			this._radioButtonVariable.Name = "_radioButtonVariable";
			this._radioButtonVariable.Size = new System.Drawing.Size(89, 17);
			this._radioButtonVariable.TabIndex = 2;
			this._radioButtonVariable.Text = "Переменная";
			this._radioButtonVariable.TransparentBackground = true;
			this._radioButtonVariable.UseVisualStyleBackColor = false;
			// 
			// textVariableScreen
			// 
			this.textVariableScreen.Location = new System.Drawing.Point(120, 43);
			this.textVariableScreen.Name = "textVariableScreen";
			this.textVariableScreen.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Blue;
			this.textVariableScreen.Palette.BlendStyle = Nevron.UI.BlendStyle.Default;
			this.textVariableScreen.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
			this.textVariableScreen.ReadOnly = true;
			this.textVariableScreen.Size = new System.Drawing.Size(150, 18);
			this.textVariableScreen.TabIndex = 3;
			this.textVariableScreen.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// buttonVariableScreen
			// 
			this.buttonVariableScreen.Location = new System.Drawing.Point(276, 43);
			this.buttonVariableScreen.Name = "buttonVariableScreen";
			this.buttonVariableScreen.Size = new System.Drawing.Size(22, 18);
			this.buttonVariableScreen.TabIndex = 4;
			this.buttonVariableScreen.Text = "...";
			this.buttonVariableScreen.UseVisualStyleBackColor = false;
			// 
			// nGroupBox1
			// 
			this.nGroupBox1.Controls.Add(this.comboScreens);
			this.nGroupBox1.Controls.Add(this.buttonVariableScreen);
			this.nGroupBox1.Controls.Add(this._radioButtonVariable);
			this.nGroupBox1.Controls.Add(this._radioButtonConst);
			this.nGroupBox1.Controls.Add(this.textVariableScreen);
			this.nGroupBox1.Location = new System.Drawing.Point(8, 8);
			this.nGroupBox1.Name = "nGroupBox1";
			this.nGroupBox1.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Blue;
			this.nGroupBox1.Palette.BlendStyle = Nevron.UI.BlendStyle.Default;
			this.nGroupBox1.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
			this.nGroupBox1.Size = new System.Drawing.Size(371, 70);
			this.nGroupBox1.Style = Nevron.UI.WinForm.Controls.GroupBoxStyle.Office2003;
			this.nGroupBox1.TabIndex = 6;
			this.nGroupBox1.TabStop = false;
			this.nGroupBox1.Text = "Выбор экрана";
			// 
			// nGroupBox2
			// 
			this.nGroupBox2.Controls.Add(this.label1);
			this.nGroupBox2.Controls.Add(this.buttonVariableTransition);
			this.nGroupBox2.Controls.Add(this.comboButtonEvents);
			this.nGroupBox2.Controls.Add(this.radioVariableEvents);
			this.nGroupBox2.Controls.Add(this.radioButtonEvents);
			this.nGroupBox2.Controls.Add(this.textVariableTransition);
			this.nGroupBox2.Location = new System.Drawing.Point(9, 93);
			this.nGroupBox2.Name = "nGroupBox2";
			this.nGroupBox2.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Blue;
			this.nGroupBox2.Palette.BlendStyle = Nevron.UI.BlendStyle.Default;
			this.nGroupBox2.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
			this.nGroupBox2.Size = new System.Drawing.Size(370, 100);
			this.nGroupBox2.Style = Nevron.UI.WinForm.Controls.GroupBoxStyle.Office2003;
			this.nGroupBox2.TabIndex = 7;
			this.nGroupBox2.TabStop = false;
			this.nGroupBox2.Text = "Условие перехода";
			// 
			// radioButtonEvents
			// 
			this.radioButtonEvents.AutoSize = true;
			this.radioButtonEvents.ButtonProperties.BorderOffset = 2;
			this.radioButtonEvents.Location = new System.Drawing.Point(6, 47);
			this.radioButtonEvents.Name = "radioButtonEvents";
			this.radioButtonEvents.Size = new System.Drawing.Size(184, 17);
			this.radioButtonEvents.TabIndex = 2;
			this.radioButtonEvents.Text = "Генерации событий от прибора";
			this.radioButtonEvents.TransparentBackground = true;
			this.radioButtonEvents.UseVisualStyleBackColor = false;
			// 
			// radioVariableEvents
			// 
			this.radioVariableEvents.AutoSize = true;
			this.radioVariableEvents.ButtonProperties.BorderOffset = 2;
			this.radioVariableEvents.Location = new System.Drawing.Point(6, 70);
			this.radioVariableEvents.Name = "radioVariableEvents";
			this.radioVariableEvents.Size = new System.Drawing.Size(198, 17);
			this.radioVariableEvents.TabIndex = 2;
			this.radioVariableEvents.Text = "Изменения значения переменной";
			this.radioVariableEvents.TransparentBackground = true;
			// 
			// comboButtonEvents
			// 
			this.comboButtonEvents.ListProperties.ColumnOnLeft = false;
			this.comboButtonEvents.Location = new System.Drawing.Point(206, 44);
			this.comboButtonEvents.Name = "comboButtonEvents";
			this.comboButtonEvents.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Blue;
			this.comboButtonEvents.Palette.BlendStyle = Nevron.UI.BlendStyle.Default;
			this.comboButtonEvents.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
			this.comboButtonEvents.Size = new System.Drawing.Size(158, 20);
			this.comboButtonEvents.TabIndex = 1;
			this.comboButtonEvents.Text = "nComboBox1";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.label1.Location = new System.Drawing.Point(7, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(179, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = "Осуществлять переход в случаях:";
			// 
			// textVariableTransition
			// 
			this.textVariableTransition.Location = new System.Drawing.Point(206, 70);
			this.textVariableTransition.Name = "textVariableTransition";
			this.textVariableTransition.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Blue;
			this.textVariableTransition.Palette.BlendStyle = Nevron.UI.BlendStyle.Default;
			this.textVariableTransition.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
			this.textVariableTransition.ReadOnly = true;
			this.textVariableTransition.Size = new System.Drawing.Size(130, 18);
			this.textVariableTransition.TabIndex = 3;
			this.textVariableTransition.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// buttonVariableTransition
			// 
			this.buttonVariableTransition.Location = new System.Drawing.Point(342, 70);
			this.buttonVariableTransition.Name = "buttonVariableTransition";
			this.buttonVariableTransition.Size = new System.Drawing.Size(22, 18);
			this.buttonVariableTransition.TabIndex = 4;
			this.buttonVariableTransition.Text = "...";
			this.buttonVariableTransition.UseVisualStyleBackColor = false;
			// 
			// TransitionEditView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.nGroupBox2);
			this.Controls.Add(this.nGroupBox1);
			this.Name = "TransitionEditView";
			this.Padding = new System.Windows.Forms.Padding(5);
			this.Size = new System.Drawing.Size(387, 203);
			this.nGroupBox1.ResumeLayout(false);
			this.nGroupBox1.PerformLayout();
			this.nGroupBox2.ResumeLayout(false);
			this.nGroupBox2.PerformLayout();
			this.ResumeLayout(false);
		}
		
		/// <summary>
		/// Builds only the layout, with no bindings, no list items and no presenter.
		/// </summary>
		public TransitionEditView()
		{
			InitializeComponent();
		}
		
		internal TransitionEditView(TransitionEditPresenter presenter, VisualDataProxy visualData, NDiagramElement owner)
            :this()
		{
		    _presenter = presenter;
			
			// BindingSource(IContainer) adds itself to this container, so Dispose releases it
			// along with the control.
			components = new System.ComponentModel.Container();
			
			var bindingSource = new BindingSource(components);
			
			bindingSource.DataSource = presenter;
			
			// OnPropertyChanged pushes each Checked change to the presenter at once instead of
			// waiting for validation. Radio buttons in one group box exclude each other, so
			// checking one also pushes false for its partner.
			this._radioButtonVariable.DataBindings.Add("Checked",
			                                          bindingSource,
			                                          "IsScreenNumberVariable",
			                                          true,
			                                          DataSourceUpdateMode.OnPropertyChanged);
            this._radioButtonConst.DataBindings.Add("Checked",
			                                          bindingSource,
			                                          "IsScreenNumberConstant",
			                                          true,
			                                          DataSourceUpdateMode.OnPropertyChanged);
            // Enabled bindings use the default update mode and only show the presenter's flags,
            // since the user never changes Enabled.
            this.textVariableScreen.DataBindings.Add("Enabled",
			                                          bindingSource,
			                                          "IsScreenNumberVariable");
            this.comboScreens.DataBindings.Add("Enabled",
			                                          bindingSource,
			                                          "IsScreenNumberConstant");
            this.buttonVariableScreen.DataBindings.Add("Enabled",
			                                          bindingSource,
			                                          "IsScreenNumberVariable");
            // The trigger pair follows the same pattern as the screen pair: two-way Checked
            // bindings plus Enabled bindings for the matching inputs.
            this.radioButtonEvents.DataBindings.Add("Checked",
			                                          bindingSource,
			                                          "IsButtonEvents",
			                                          true,
			                                          DataSourceUpdateMode.OnPropertyChanged);
            this.radioVariableEvents.DataBindings.Add("Checked",
			                                          bindingSource,
			                                          "IsVariableEvents",
			                                          true,
			                                          DataSourceUpdateMode.OnPropertyChanged);
            this.comboButtonEvents.DataBindings.Add("Enabled",
			                                          bindingSource,
			                                          "IsButtonEvents");
            this.textVariableTransition.DataBindings.Add("Enabled",
			                                          bindingSource,
			                                          "IsVariableEvents");
            this.buttonVariableTransition.DataBindings.Add("Enabled",
			                                          bindingSource,
			                                          "IsVariableEvents");
            
            // The lists must be filled before the selections below are set, because SelectedItem
            // matches against the items already added.
            foreach (var screenDevice in presenter.GetAllScreens(owner))
			{
				this.comboScreens.Items.Add(screenDevice);
			}
			
			foreach (var buttonEvent in visualData.GetButtonEvents())
			{
				this.comboButtonEvents.Items.Add(buttonEvent);
			}
			
			//выбор текущего значения
			var transitionToScreen = presenter.PropertyValue;
			// Selects the screen whose item equals the transition's current NumberScreen value.
			this.comboScreens.SelectedItem = transitionToScreen.NumberScreen.Value;
			this.comboButtonEvents.SelectedItem = presenter.ButtonEvent;
		}
		

		/// <summary>
		/// Вносит в свойство значения, установленные пользователем.
		/// </summary>
		protected override void OnLeave(EventArgs e)
		{
			// The screen selection is written back to the transition and the button event to the
			// presenter here. Radio-button choices reach the presenter through the bindings.
			base.OnLeave(e);
			var transitionToScreen = _presenter.PropertyValue;
			// Stores whatever object the combo currently holds as selected, which is null when
			// nothing is selected.
			transitionToScreen.NumberScreen.Value = this.comboScreens.SelectedItem;
			// The as cast yields null when no item is selected or when the selected item is not a
			// ButtonEvent.
			_presenter.ButtonEvent = this.comboButtonEvents.SelectedItem as ButtonEvent;
		}
    }
    
}
