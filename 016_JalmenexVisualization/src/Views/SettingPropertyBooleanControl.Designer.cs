using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ExternalInterfaces.Properties;
namespace Jalmenex.Visualization.Views
{
    partial class SettingPropertyBooleanControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingPropertyBooleanControl));
          this.button_Variable = new Nevron.UI.WinForm.Controls.NButton();
          this.textBox_Variable = new Nevron.UI.WinForm.Controls.NTextBox();
          this.radioButton_Variable = new Nevron.UI.WinForm.Controls.NRadioButton();
          this.radioButton_Constant = new Nevron.UI.WinForm.Controls.NRadioButton();
          this.comboBox_Constant = new Nevron.UI.WinForm.Controls.NComboBox();
          this.SuspendLayout();
          // 
          // button_Variable
          // 
          resources.ApplyResources(this.button_Variable, "button_Variable");
          this.button_Variable.Name = "button_Variable";
          // 
          // textBox_Variable
          // 
          resources.ApplyResources(this.textBox_Variable, "textBox_Variable");
          this.textBox_Variable.Name = "textBox_Variable";
          this.textBox_Variable.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Lily;
          this.textBox_Variable.Palette.BlendStyle = Nevron.UI.BlendStyle.Office12;
          this.textBox_Variable.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
          this.textBox_Variable.ReadOnly = true;
          // 
          // radioButton_Variable
          // 
          resources.ApplyResources(this.radioButton_Variable, "radioButton_Variable");
          this.radioButton_Variable.ButtonProperties.BorderOffset = 2;
          this.radioButton_Variable.Name = "radioButton_Variable";
          // 
          // radioButton_Constant
          // 
          resources.ApplyResources(this.radioButton_Constant, "radioButton_Constant");
          this.radioButton_Constant.ButtonProperties.BorderOffset = 2;
          this.radioButton_Constant.Name = "radioButton_Constant";
          // 
          // comboBox_Constant
          // 
          resources.ApplyResources(this.comboBox_Constant, "comboBox_Constant");
          this.comboBox_Constant.Name = "comboBox_Constant";
          this.comboBox_Constant.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Lily;
          this.comboBox_Constant.Palette.BlendStyle = Nevron.UI.BlendStyle.Office12;
          this.comboBox_Constant.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
          // 
          // SettingPropertyBooleanControl
          // 
          resources.ApplyResources(this, "$this");
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
          this.Controls.Add(this.comboBox_Constant);
          this.Controls.Add(this.button_Variable);
          this.Controls.Add(this.textBox_Variable);
          this.Controls.Add(this.radioButton_Variable);
          this.Controls.Add(this.radioButton_Constant);
          this.Name = "SettingPropertyBooleanControl";
          this.Leave += new System.EventHandler(this.SettingPropertyBoolControl_Leave);
          this.ResumeLayout(false);
          this.PerformLayout();

        }

        #endregion

        private NButton button_Variable;
        private NTextBox textBox_Variable;
        private NRadioButton radioButton_Variable;
        private NRadioButton radioButton_Constant;
        private NComboBox comboBox_Constant;
    }
}
