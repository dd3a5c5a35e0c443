/*
 * Builds the main window and ties it to a view model through WinForms data binding on a single
 * BindingSource. The constructor binds the build inputs, the error and warning counters, the log
 * panel's height and visibility, and the progress display to view-model properties. It then passes
 * button clicks, splitter moves and link clicks to the view model, and appends the view model's
 * text events to the rich log box in colour. User settings are saved when the form is disposed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Nevron.UI;
using Nevron.UI.WinForm.Controls;

using Jalmenex.ControlLibrary;

using ReplicationAddOn.Infrastructure.Adapters;
using ReplicationAddOn.Properties;

namespace ReplicationAddOn.Infrastructure.Details
{
    public partial class MainView : NForm
    {
        /// <summary>
        /// Setting this switches the bar's style and also starts or stops the marquee, so a binding
        /// on this property drives the animation directly.
        /// </summary>
        public bool IsProgressMarqueeStyle
        {
            get => this.splitProgressBar1.IsMarqueeStyle;

            set
            {
                this.splitProgressBar1.IsMarqueeStyle = value;

                if (value)
                    this.splitProgressBar1.StartMarquee();
                else
                    this.splitProgressBar1.StopMarquee();
            }
        }

        /// <summary>
        /// Exposes the bar's nested Properties.Value as a direct form property, so the value can
        /// serve as a binding target.
        /// </summary>
        public int ProgressValue1
        {
            get => this.splitProgressBar1.Properties.Value;
            set => this.splitProgressBar1.Properties.Value = value;
        }
        
        /// <summary>
        /// This constructor only builds the controls. The view-model constructor chains to it, so
        /// every control exists before any binding is added.
        /// </summary>
        public MainView() => this.InitializeComponent();

        public MainView(MainViewModel viewModel) : this()
        {
            // The BindingSource below is added to this container, so the form's Dispose disposes
            // it as well.
            this.components = new Container();
            // Height of the filter toolbar plus twice the system border width, which LogHeight
            // does not include. For example, a 25-pixel toolbar with 1-pixel borders gives 27.
            int heightToolbarWithBorder =
                this.flowLayoutPanel1.Height + SystemInformation.BorderSize.Width * 2;

            this.nCheckBox1.ButtonProperties.TooltipInfo.ContentText = Resources.String8;

            // The view model becomes the source's single item, so every binding path below
            // resolves against it.
            BindingSource bindingSource = new BindingSource(this.components) { viewModel };

            // binding
            this.comboBox1.Items.AddRange(new object[] { Resources.WindowsOS, Resources.LinuxOS });
            // Index 0 is the Windows entry and index 1 the Linux entry, in the order just added,
            // so the view model's index must follow that order.
            this.comboBox1.DataBindings.Add("SelectedIndex", bindingSource, "SelectedOSPlatformIndex", true, DataSourceUpdateMode.OnPropertyChanged);
            this.nTextBox1.DataBindings.Add("Text", bindingSource, "FirmwareVersion", true, DataSourceUpdateMode.Never);
            // This uses the default update mode, which writes the device name back when the box
            // validates, not on every keystroke.
            this.nTextBox2.DataBindings.Add("Text", bindingSource, "DeviceName");
            this.nButton1.DataBindings.Add("Enabled", bindingSource, "CanCompile", false, DataSourceUpdateMode.OnPropertyChanged);

            // Format replaces the bound list with String6 filled in with the list's Count, so the
            // checkbox shows a number rather than the list itself.
            Binding errorListBinding = new Binding("Text", bindingSource, "ErrorList", true, DataSourceUpdateMode.OnPropertyChanged);
            errorListBinding.Format += (_, args) => args.Value =
                string.Format(Resources.String6, ((System.Collections.IList)args.Value).Count);
            this.nCheckBox2.DataBindings.Add(errorListBinding);

            Binding warningListBinding = new Binding("Text", bindingSource, "WarningList", true, DataSourceUpdateMode.OnPropertyChanged);
            warningListBinding.Format += (_, args) => args.Value =
                string.Format(Resources.String7, ((System.Collections.IList)args.Value).Count);
            this.nCheckBox3.DataBindings.Add(warningListBinding);

            // This binds the checkbox's Checked state, apart from its Text binding: toggling it
            // sets whether errors are shown.
            this.nCheckBox2.DataBindings.Add("Checked", bindingSource, "ErrorsVisible", false, DataSourceUpdateMode.OnPropertyChanged);
            this.nCheckBox3.DataBindings.Add("Checked", bindingSource, "WarningsVisible", false, DataSourceUpdateMode.OnPropertyChanged);

            // The panel's height includes the toolbar but LogHeight does not. With a 27-pixel
            // toolbar, LogHeight 200 formats to a 227-pixel panel, and Parse subtracts 27 again.
            Binding logHeightBinding = new Binding("Height", bindingSource, "LogHeight", true, DataSourceUpdateMode.OnPropertyChanged);
            logHeightBinding.Format += (_, args) => args.Value = (int)args.Value + heightToolbarWithBorder;
            logHeightBinding.Parse += (_, args) => args.Value = (int)args.Value - heightToolbarWithBorder;
            this.panel1.DataBindings.Add(logHeightBinding);

            Binding logVisibleBinding = new Binding("Checked", bindingSource, "LogHeight", false, DataSourceUpdateMode.OnPropertyChanged);
            // Any positive LogHeight shows the toggle checked and 0 shows it unchecked.
            logVisibleBinding.Format += (_, args) => args.Value = (int)args.Value > 0;
            // Checking the toggle restores the fixed DefaultLogHeight, not the last height the user
            // dragged to; unchecking collapses it to 0.
            logVisibleBinding.Parse += (_, args) => args.Value = (bool)args.Value ? MainViewModel.DefaultLogHeight : 0;
            this.nCheckBox1.DataBindings.Add(logVisibleBinding);

            Binding algorithmBinding = new Binding("Text", bindingSource, "AlgorithmFileName", false, DataSourceUpdateMode.OnPropertyChanged);
            // Format shows only the file name and sets the tooltip to the full path.
            algorithmBinding.Format += this.OnAlgorithmBindingFormat;
            this.nTextBox3.DataBindings.Add(algorithmBinding);

            // The box, button and label for the algorithm file are enabled or disabled together by
            // one view-model flag.
            this.nTextBox3.DataBindings.Add("Enabled", bindingSource, "IsAlgorithmDescriptionAvailable", false, DataSourceUpdateMode.OnPropertyChanged);
            this.nButton2.DataBindings.Add("Enabled", bindingSource, "IsAlgorithmDescriptionAvailable", false, DataSourceUpdateMode.OnPropertyChanged);
            this.label3.DataBindings.Add("Enabled", bindingSource, "IsAlgorithmDescriptionAvailable", false, DataSourceUpdateMode.OnPropertyChanged);
            this.watermarkTextBox1.DataBindings.Add("Text", bindingSource, "ReplicationWizardPath", false, DataSourceUpdateMode.OnPropertyChanged);
            this.nTextBox5.DataBindings.Add("Text", bindingSource, "BuildFileName", false, DataSourceUpdateMode.OnPropertyChanged);
            // Never makes the protection description display-only.
            this.nRichTextLabel1.DataBindings.Add("Text", bindingSource, "ProtectionDescription", false, DataSourceUpdateMode.Never);
            // These bind to the form's own wrapper properties rather than to the bar, so the view
            // model drives the marquee animation and the nested progress value.
            this.DataBindings.Add("IsProgressMarqueeStyle", bindingSource, "IsProgressMarqueeStyle", false, DataSourceUpdateMode.OnPropertyChanged);
            this.splitProgressBar1.DataBindings.Add("ProgressColor", bindingSource, "ProgressColor", false, DataSourceUpdateMode.OnPropertyChanged);
            this.DataBindings.Add("ProgressValue1", bindingSource, "ProgressValue", false, DataSourceUpdateMode.OnPropertyChanged);

            // event
            this.splitter1.SplitterMoved += (_, _) =>
            {
                // Heights below 10 pixels snap to 0, which also unchecks the log toggle through
                // the LogHeight binding. For example, leaving 6 pixels of log stores 0.
                int height = this.panel1.Height - heightToolbarWithBorder;
                viewModel.LogHeight = height < 10 ? 0 : height;
            };
            this.nButton1.Click += (_, _) =>
            {
                // The log is cleared before the build, so it shows only this run's output.
                this.nRichTextBox1.Clear();
                viewModel.BuildProject();
            };
            this.nButton2.Click += (_, _) => viewModel.SelectAlgorithmFileName(this);
            this.nButton3.Click += (_, _) => viewModel.SelectReplicationWizardPath(this);
            viewModel.TextAdding += (_, s) =>
            {
                // SelectionColor is set before AppendText, so only the appended line takes the
                // colour. Plain text uses the box's own ForeColor.
                this.nRichTextBox1.SelectionColor = this.nRichTextBox1.ForeColor;
                this.nRichTextBox1.AppendText(s + Environment.NewLine);
                this.nRichTextBox1.ScrollToCaret();
            };
            viewModel.TextErrorAdding += (_, s) =>
            {
                this.nRichTextBox1.SelectionColor = Color.OrangeRed;
                this.nRichTextBox1.AppendText(s + Environment.NewLine);
                this.nRichTextBox1.ScrollToCaret();
            };
            viewModel.TextWarningAdding += (_, s) =>
            {
                this.nRichTextBox1.SelectionColor = Color.Goldenrod;
                this.nRichTextBox1.AppendText(s + Environment.NewLine);
                this.nRichTextBox1.ScrollToCaret();
            };
            viewModel.ClearItems += (_, _) => this.nRichTextBox1.Clear();
            // Only the link's text reaches the view model, which decides what to do with it.
            this.nRichTextBox1.LinkClicked += (_, args) => viewModel.HandleLinkClicked(args.LinkText);
            this.Disposed += (_, _) => viewModel.SaveUserSettings();
        }

        #region Приватные методы
        #region Форматирование пути к файлу
        /// <summary>
        /// Leaves the value alone when it is null, empty or equal to the text already shown.
        /// Otherwise it displays just the file name and moves the full path into the tooltip.
        /// </summary>
        private void OnAlgorithmBindingFormat(object sender, ConvertEventArgs e)
        {
            string path = (string)e.Value;

            // When the path matches the current text, both the display and the tooltip stay as
            // they are.
            if (string.Equals(path, this.nTextBox3.Text, StringComparison.CurrentCulture) || string.IsNullOrEmpty(path))
                return;

            try
            {
                // If GetFileName throws ArgumentException, e.Value keeps the full path and no
                // tooltip is set.
                e.Value = Path.GetFileName(path);
                this.toolTip1.SetToolTip(this.nTextBox3, path);
            }
            catch (ArgumentException) { } // если путь не корректный
        }
        #endregion
        #endregion
    }
}
