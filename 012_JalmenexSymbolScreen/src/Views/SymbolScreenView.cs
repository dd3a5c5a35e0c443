/*
 * WinForms control for the screen settings: a combo of BackLight values and two trackbars limited
 * to 0 to 100, each with a percent label. User changes go straight to the presenter's Apply
 * methods through event handlers. The presenter sets values back through the IScreenView
 * properties, which can fire the same handlers.
 */
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ExternalInterfaces;
using Jalmenex.SymbolScreen.Enums;
using Jalmenex.SymbolScreen.Presenters;
using Jalmenex.SymbolScreen.Interfaces;

namespace Jalmenex.SymbolScreen.Views
{
    public class SymbolScreenView : UserControl, IScreenView
    {
        private IContainer components;
        private Label label1;
        private NComboBox backLightCombobox;
        private Label brightLabel;
        private NTrackBar brightTrackbar;
        private Label contrastLabel;
        private NTrackBar contrastTrackBar;
        private Label brightValLabel;
        private Label contrastValLabel;

        public Control TopControl => null;

        public BackLight BackLight
        {
            get
            {
                var item = backLightCombobox.SelectedItem;
                // With no selection the getter falls back to Active30Sec, the model's default, and
                // the cast requires the items to be boxed BackLight values.
                return item != null ? (BackLight)item : BackLight.Active30Sec;
            }
            set => backLightCombobox.SelectedItem = value;
        }

        public int Brightness
        {
            get => brightTrackbar.TrackBarElement.Value;
            set => brightTrackbar.TrackBarElement.Value = value;
        }

        public int Contrast
        {
            get => contrastTrackBar.TrackBarElement.Value;
            set => contrastTrackBar.TrackBarElement.Value = value;
        }

        public SymbolScreenView(SymbolScreenPresenter presenter)
        {
            InitializeComponent();

            backLightCombobox.FillComboBox<BackLight>();

            // Shows the designer's starting values until the handlers below update the labels on
            // each change.
            brightValLabel.Text = $"{brightTrackbar.TrackBarElement.Value}%";
            contrastValLabel.Text = $"{contrastTrackBar.TrackBarElement.Value}%";

            brightTrackbar.TrackBarElement.ValueChanged += (sender, args) =>
                {
                    var value = brightTrackbar.TrackBarElement.Value;
                    brightValLabel.Text = $"{value}%";
                    presenter.ApplyBrightness(value);
                };
            contrastTrackBar.TrackBarElement.ValueChanged += (sender, args) =>
                {
                    var value = contrastTrackBar.TrackBarElement.Value;
                    contrastValLabel.Text = $"{value}%";
                    presenter.ApplyContrast(value);
                };
            // Reads the BackLight property, so a cleared selection applies Active30Sec.
            backLightCombobox.SelectedIndexChanged +=
                (sender, args) => presenter.ApplyBacklight(BackLight);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Captions and positions come from the resource file through
        /// ApplyResources, and both trackbars get a maximum of 100 to match the percent labels.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resourceManager = new System.ComponentModel.ComponentResourceManager(typeof(SymbolScreenView));
            this.label1 = new System.Windows.Forms.Label();
            this.backLightCombobox = new Nevron.UI.WinForm.Controls.NComboBox();
            this.brightLabel = new System.Windows.Forms.Label();
            this.brightTrackbar = new Nevron.UI.WinForm.Controls.NTrackBar();
            this.contrastLabel = new System.Windows.Forms.Label();
            this.contrastTrackBar = new Nevron.UI.WinForm.Controls.NTrackBar();
            this.brightValLabel = new System.Windows.Forms.Label();
            this.contrastValLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.brightTrackbar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contrastTrackBar)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            resourceManager.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // backLightCombobox
            // 
            resourceManager.ApplyResources(this.backLightCombobox, "backLightCombobox");
            this.backLightCombobox.Name = "backLightCombobox";
            ((Nevron.UI.WinForm.Controls.NControlBase)(this.backLightCombobox)).Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.OfficeXP;
            ((Nevron.UI.WinForm.Controls.NControlBase)(this.backLightCombobox)).Palette.BlendStyle = Nevron.UI.BlendStyle.HighContrast;
            ((Nevron.UI.WinForm.Controls.NControlBase)(this.backLightCombobox)).Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            // 
            // brightLabel
            // 
            resourceManager.ApplyResources(this.brightLabel, "brightLabel");
            this.brightLabel.Name = "brightLabel";
            // 
            // brightTrackbar
            // 
            resourceManager.ApplyResources(this.brightTrackbar, "brightTrackbar");
            this.brightTrackbar.Name = "brightTrackbar";
            this.brightTrackbar.TrackBarElement.Maximum = 100;
            this.brightTrackbar.TrackBarElement.TickInfo = new Nevron.UI.NTickInfo(3, 1, System.Windows.Forms.TickStyle.None);
            // 
            // contrastLabel
            // 
            resourceManager.ApplyResources(this.contrastLabel, "contrastLabel");
            this.contrastLabel.Name = "contrastLabel";
            // 
            // contrastTrackBar
            // 
            resourceManager.ApplyResources(this.contrastTrackBar, "contrastTrackBar");
            this.contrastTrackBar.Name = "contrastTrackBar";
            this.contrastTrackBar.TrackBarElement.Maximum = 100;
            this.contrastTrackBar.TrackBarElement.TickInfo = new Nevron.UI.NTickInfo(3, 1, System.Windows.Forms.TickStyle.None);
            // 
            // brightValLabel
            // 
            resourceManager.ApplyResources(this.brightValLabel, "brightValLabel");
            this.brightValLabel.Name = "brightValLabel";
            // 
            // contrastValLabel
            // 
            resourceManager.ApplyResources(this.contrastValLabel, "contrastValLabel");
            this.contrastValLabel.Name = "contrastValLabel";
            // 
            // SymbolScreenView
            // 
            resourceManager.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.contrastValLabel);
            this.Controls.Add(this.brightValLabel);
            this.Controls.Add(this.contrastTrackBar);
            this.Controls.Add(this.contrastLabel);
            this.Controls.Add(this.brightTrackbar);
            this.Controls.Add(this.brightLabel);
            this.Controls.Add(this.backLightCombobox);
            this.Controls.Add(this.label1);
            this.Name = "SymbolScreenView";
            ((System.ComponentModel.ISupportInitialize)(this.brightTrackbar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contrastTrackBar)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
