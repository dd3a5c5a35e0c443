namespace Jalmenex.Visualization.Views
{
    partial class SettingPropertyControl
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
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingPropertyControl));
          this.radioButton_Constant = new Nevron.UI.WinForm.Controls.NRadioButton();
          this.radioButton_Variable = new Nevron.UI.WinForm.Controls.NRadioButton();
          this.textBox_Constant = new Nevron.UI.WinForm.Controls.NTextBox();
          this.textBox_Variable = new Nevron.UI.WinForm.Controls.NTextBox();
          this.button_Variable = new Nevron.UI.WinForm.Controls.NButton();
          this.SuspendLayout();
          // 
          // radioButton_Constant
          // 
          resources.ApplyResources(this.radioButton_Constant, "radioButton_Constant");
          this.radioButton_Constant.ButtonProperties.BorderOffset = 2;
          this.radioButton_Constant.Name = "radioButton_Constant";
          // 
          // radioButton_Variable
          // 
          resources.ApplyResources(this.radioButton_Variable, "radioButton_Variable");
          this.radioButton_Variable.ButtonProperties.BorderOffset = 2;
          this.radioButton_Variable.Name = "radioButton_Variable";
          // 
          // textBox_Constant
          // 
          resources.ApplyResources(this.textBox_Constant, "textBox_Constant");
          this.textBox_Constant.Name = "textBox_Constant";
          // 
          // textBox_Variable
          // 
          resources.ApplyResources(this.textBox_Variable, "textBox_Variable");
          this.textBox_Variable.Name = "textBox_Variable";
          this.textBox_Variable.ReadOnly = true;
          // 
          // button_Variable
          // 
          resources.ApplyResources(this.button_Variable, "button_Variable");
          this.button_Variable.Name = "button_Variable";
          // 
          // SettingPropertyControl
          // 
          resources.ApplyResources(this, "$this");
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
          this.Controls.Add(this.button_Variable);
          this.Controls.Add(this.textBox_Variable);
          this.Controls.Add(this.textBox_Constant);
          this.Controls.Add(this.radioButton_Variable);
          this.Controls.Add(this.radioButton_Constant);
          this.Name = "SettingPropertyControl";
          this.ResumeLayout(false);
          this.PerformLayout();
        }


        #endregion

      private Nevron.UI.WinForm.Controls.NRadioButton radioButton_Constant;
      private Nevron.UI.WinForm.Controls.NRadioButton radioButton_Variable;
      private Nevron.UI.WinForm.Controls.NTextBox textBox_Constant;
      private Nevron.UI.WinForm.Controls.NTextBox textBox_Variable;
      private Nevron.UI.WinForm.Controls.NButton button_Variable;
    }
}
