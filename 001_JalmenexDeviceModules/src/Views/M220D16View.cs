/*
 * Shows a module as a WinForms control with three docked parts: a header panel at the top, a thin
 * divider line, and a filling panel that holds the name label and text box. The constructor first
 * runs the designer layout, then builds a toolbar and a rich-text header label in code and wires
 * the text box event. A presenter sets the header text through TopControl, fills the toolbar
 * through ToolBarCommands, and reads or writes the name through ModuleName. ModuleNameChanged is
 * raised after the name text box passes validation.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Jalmenex.DeviceModules.Properties;

namespace Jalmenex.DeviceModules.Views
{
    /// <summary>
    /// Пользовательский интерфейс модуля М220-16Р.
    /// </summary>
    public class M220D16View: UserControl, IDeviceModuleView
    {
        #region Поля

        /// <summary>
        /// Верхний контрол модуля.
        /// </summary>
        private readonly NRichTextLabel _topControl;

        /// <summary>
        /// Панель для задания имени модуля.
        /// </summary>
        private Panel panel1;

        /// <summary>
        /// Полоса общих команд представления модуля.
        /// </summary>
        private readonly NToolbar _toolBar;

        /// <summary>
        /// Требуется переменная конструктора.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Очистка всех используемых ресурсов.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing) {
            // Only the designer container is disposed here; the header label is disposed by the
            // Disposed handler added in the constructor.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            // The base call runs whether or not managed resources are being released.
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте 
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent() {
            this.nuiManagerController1 = new Nevron.UI.WinForm.Controls.NUIManagerController();
            this.nameTextBox = new Nevron.UI.WinForm.Controls.NTextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.nameLabel = new System.Windows.Forms.Label();
            this.nLineControl1 = new Nevron.UI.WinForm.Controls.NLineControl();
            this.nuiPanel1 = new Nevron.UI.WinForm.Controls.NUIPanel();
            ((System.ComponentModel.ISupportInitialize)(this.nuiManagerController1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // nuiManagerController1
            // 
            this.nuiManagerController1.MenuOptions.DefaultFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.nuiManagerController1.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Metro;
            this.nuiManagerController1.Palette.BlendStyle = Nevron.UI.BlendStyle.Solid;
            this.nuiManagerController1.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            this.nuiManagerController1.PredefinedFrame = Nevron.UI.WinForm.Controls.PredefinedFrame.Metro;
            this.nuiManagerController1.TopLevelControl = this;
            // 
            // nameTextBox
            // 
            this.nameTextBox.Location = new System.Drawing.Point(80, 15);
            this.nameTextBox.MaxLength = 32;
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Metro;
            this.nameTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Solid;
            this.nameTextBox.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            this.nameTextBox.Size = new System.Drawing.Size(100, 18);
            this.nameTextBox.TabIndex = 0;
            this.nameTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.nameTextBox);
            this.panel1.Controls.Add(this.nameLabel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 28);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(576, 251);
            this.panel1.TabIndex = 32;
            // 
            // nameLabel
            // 
            this.nameLabel.Location = new System.Drawing.Point(9, 14);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(65, 18);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Text = "Название:";
            this.nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nLineControl1
            // 
            this.nLineControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.nLineControl1.Location = new System.Drawing.Point(0, 26);
            this.nLineControl1.Name = "nLineControl1";
            this.nLineControl1.Size = new System.Drawing.Size(576, 2);
            this.nLineControl1.Text = "nLineControl1";
            // 
            // nuiPanel1
            // 
            this.nuiPanel1.Border.Style = Nevron.UI.BorderStyle3D.Flat;
            this.nuiPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.nuiPanel1.Location = new System.Drawing.Point(0, 0);
            this.nuiPanel1.Name = "nuiPanel1";
            this.nuiPanel1.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Metro;
            this.nuiPanel1.Palette.BlendStyle = Nevron.UI.BlendStyle.Solid;
            this.nuiPanel1.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            this.nuiPanel1.Size = new System.Drawing.Size(576, 26);
            this.nuiPanel1.TabIndex = 34;
            this.nuiPanel1.Text = "nuiPanel1";
            // 
            // M220D16View
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.nLineControl1);
            this.Controls.Add(this.nuiPanel1);
            this.Name = "M220D16View";
            this.Size = new System.Drawing.Size(576, 279);
            ((System.ComponentModel.ISupportInitialize)(this.nuiManagerController1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Контроллер пользовательского интерфейса.
        /// </summary>
        private NUIManagerController nuiManagerController1;
        /// <summary>
        /// Поле ввода названия модуля.
        /// </summary>
        private NTextBox nameTextBox;

        /// <summary>
        /// Полоса-разделитель.
        /// </summary>
        private NLineControl nLineControl1;

        /// <summary>
        /// Панель заголовка.
        /// </summary>
        private NUIPanel nuiPanel1;

        /// <summary>
        /// Метка с текстом "Название".
        /// </summary>
        private Label nameLabel;
        
        #region События
        
        #region ModuleNameChanged

        /// <summary>
        /// Событие, связанное с изменением названия модуля.
        /// </summary>
        public event EventHandler<EventArgs> ModuleNameChanged;
        #endregion

        #endregion

        #endregion

        #region Конструкторы
        
        /// <summary>
        /// Конструктор.
        /// </summary>
        public M220D16View() {
            // This must come first, because nuiPanel1 and nuiManagerController1 are created here
            // and are used by the lines below.
            InitializeComponent();
            var toolBar = new NToolbar();
            toolBar.BackgroundType = BackgroundType.Gradient;
            toolBar.HasGripper = false;
            _toolBar = toolBar;
            // The toolbar goes inside the header panel, which is docked at the top and is 26
            // pixels high.
            nuiPanel1.Controls.Add(_toolBar);
            
            // Height is read after the designer size of 576x279 has been applied, so the label
            // gets (int)(279 * 0.2) = (int)55.8 = 55 pixels.
            var richTextLabel = new NRichTextLabel { Height = (int) (Height * 0.2) };
            _topControl = richTextLabel;
            _topControl.ShadowInfo.Draw = false;
            // выравнивание текста в верху по левому краю
            _topControl.Item.ContentAlign = ContentAlignment.TopLeft;
            //отступ от краев контрола
            _topControl.Item.Padding = new Nevron.UI.NPadding(5);
            // использование сплошной заливки
            _topControl.FillInfo.FillStyle = FillStyle.Solid;
            // The fill color comes from the palette set up in InitializeComponent, so the label
            // matches that palette.
            _topControl.FillInfo.Color = nuiManagerController1.Palette.Control;
            // не рисовать границу контрола
            _topControl.StrokeInfo.Draw = false;

            // Handlers are attached only after the text box exists.
            AttachToEvents();
            
            // The view creates the header label, so the label's disposal is tied to the view's own
            // Disposed event.
            Disposed += (sender, args) => _topControl.Dispose();
        }

        
        #endregion
        
        #region Методы

        /// <summary>
        /// Обрабатывает события контролов модуля.
        /// </summary>
        private void AttachToEvents() {
            // Validated fires when editing ends and validation succeeds, not on every keystroke.
            nameTextBox.Validated += (o, args) => {
                // A local copy keeps the null check and the call on the same delegate, even if a
                // subscriber detaches in between.
                var handler = ModuleNameChanged;
                // Handlers receive null instead of an EventArgs instance, so they must not use
                // that argument.
                if (handler != null)
                    handler.Invoke(this, null);
            };
        }
        #endregion

        #region Свойства
        
        #region TopControl
        
        /// <summary>
        /// Получает элемент, представляющий заголовок пользовательского интерфейса.
        /// </summary>
        /// <returns>Экземпляр <see cref="Control"/>.</returns>
        public Control TopControl {
            // The label is returned as a plain Control, so callers can set Text without using the
            // label's own type.
            get { return _topControl; }
        }
        #endregion

        #region ToolBarCommands
        
        /// <summary>
        /// Получает набор команд базового контрола, представляющего заголовок пользовательского интерфейса.
        /// </summary>
        /// <returns>Экземпляр <see cref="NCommandCollection"/>.</returns>
        public NCommandCollection ToolBarCommands {
            // This is the collection of the toolbar built in the constructor; commands added here
            // appear on that toolbar.
            get { return _toolBar.Commands; }
        }
        #endregion
        
        #region ModuleName
        
        /// <summary>
        /// Получает или задает имя модуля.
        /// </summary>
        /// <returns>Имя модуля.</returns>
        public string ModuleName {
            get { return nameTextBox.Text; }
            // Setting the text in code does not raise ModuleNameChanged, since that event is
            // raised only from the Validated handler.
            set { nameTextBox.Text = value; }
        }
        #endregion

        #endregion
    }
}
