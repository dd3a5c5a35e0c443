/*
 * Main editor window for a programmable relay. It keeps a BindingSource list of Logic chains, each
 * paired with a LogicForm editor in flowPanel, plus fixed arrays of inputs, outputs and user
 * variables, each shown in its own grid tab. A ModuleHost drives the device tree, its panel and
 * module data. Save writes the chains, the three arrays, the visualization and the module data to
 * one stream, one after another; Open reads them back in the same order before it replaces the
 * current state. Programming builds the networks, has moduleHost write the program file, and
 * passes that file to ProgrammingForm together with the Device whose port the settings dialog
 * configures. IsModified tracks unsaved edits and is checked when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Xml.Serialization;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammedRelay.Properties;
using Jalmenex.Visualization.Infrastructure.Details.Serialization;
using Nevron.UI.WinForm.Controls;
using Nevron.UI.WinForm.Docking;

namespace Jalmenex.ProgrammedRelay
{
  /// <summary>
  /// Главная форма: список логических цепей, их редакторы, настройка порта и программирование прибора.
  /// </summary>
  public class Form1 : Form
  {
    //=== Вложенные элементы ====================================================

    private System.ComponentModel.IContainer components = new System.ComponentModel.Container();
    internal ToolTip toolTip;
    internal BindingSource bindingSource;
    private ToolStrip toolStrip;
    private SplitContainer splitContainer;
    private TabControl tabControl;
    private DataGridView gridLogic;
    internal FlowLayoutPanel flowPanel;
    private TabPage devicePage;
    internal NTreeViewEx deviceTree;
    internal Panel devicePanel;

    //=== Члены класса ==========================================================

    /// <summary>
    /// Входы F1-F15.
    /// </summary>
    internal InputVariable[] bindingInput = new InputVariable[15];

    /// <summary>
    /// Выходы r1-r16.
    /// </summary>
    internal OutputVariable[] bindingOutput = new OutputVariable[16];

    /// <summary>
    /// Переменные пользователя M1-M16.
    /// </summary>
    internal UserVariable[] bindingVariable = new UserVariable[16];

    /// <summary>
    /// Программируемый прибор.
    /// </summary>
    private Device device = new Device();

    /// <summary>
    /// Рабочее место модулей прибора.
    /// </summary>
    internal ModuleHost moduleHost;

    /// <summary>
    /// Признак несохраненных изменений.
    /// </summary>
    internal bool IsModified { get; set; }

    //=== Методы класса =========================================================

    public Form1()
    {
      // The arrays are filled before InitializeComponent, because AddTab binds the grids to these
      // same array instances; for example, i = 0 gives the names F1, r1 and M1.
      for (int i = 0; i < bindingInput.Length; i++)
        bindingInput[i] = new InputVariable("F" + (i + 1), null, null);
      for (int i = 0; i < bindingOutput.Length; i++)
        bindingOutput[i] = new OutputVariable("r" + (i + 1), null, null);
      for (int i = 0; i < bindingVariable.Length; i++)
        bindingVariable[i] = new UserVariable("M" + (i + 1), null, null);
      InitializeComponent();
    }

    /// <summary>
    /// The components container holds the tooltip, the binding source, and the splash form and
    /// timer added in OnLoad, so they are disposed together with the form.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.toolTip = new ToolTip(this.components);
      this.bindingSource = new BindingSource(this.components);
      this.toolStrip = new ToolStrip();
      this.splitContainer = new SplitContainer();
      this.tabControl = new TabControl();
      this.gridLogic = new DataGridView();
      this.flowPanel = new FlowLayoutPanel();
      this.devicePage = new TabPage("Прибор");
      this.deviceTree = new NTreeViewEx();
      this.devicePanel = new Panel();
      this.moduleHost = new ModuleHost(this.deviceTree, this.devicePanel, this.toolStrip);
      // 
      // bindingSource
      // 
      this.bindingSource.DataSource = new List<Logic>();
      this.bindingSource.CurrentChanged += new EventHandler(this.OnCurrentChanged);
      // 
      // toolStrip
      // 
      this.toolStrip.Items.Add("Новая цепь", null, this.OnAddLogic);
      this.toolStrip.Items.Add("Удалить отмеченные цепи", null, this.OnDeleteLogic);
      this.toolStrip.Items.Add("Открыть", null, this.OnOpen);
      this.toolStrip.Items.Add("Сохранить", null, this.OnSave);
      this.toolStrip.Items.Add("Настройка порта", null, this.OnSettingPort);
      this.toolStrip.Items.Add("Программировать", null, this.OnProgram);
      // 
      // splitContainer
      // 
      this.splitContainer.Dock = DockStyle.Fill;
      this.splitContainer.Panel1.Controls.Add(this.tabControl);
      this.splitContainer.Panel2.Controls.Add(this.flowPanel);
      this.splitContainer.Panel2.Controls.Add(this.devicePanel);
      // 
      // tabControl
      // 
      this.tabControl.Dock = DockStyle.Fill;
      this.AddTab("Цепи", this.gridLogic, this.bindingSource);
      this.AddTab("Входы", new DataGridView(), this.bindingInput);
      this.AddTab("Выходы", new DataGridView(), this.bindingOutput);
      this.AddTab("Переменные", new DataGridView(), this.bindingVariable);
      this.gridLogic.CellEndEdit += new DataGridViewCellEventHandler(this.OnCellEndEdit);
      this.tabControl.TabPages.Add(this.devicePage);
      this.tabControl.SelectedIndexChanged += new EventHandler(this.OnTabChanged);
      // 
      // deviceTree, devicePanel: дерево прибора на вкладке, представление выбранного узла на месте цепей
      // 
      this.deviceTree.Dock = DockStyle.Fill;
      this.devicePage.Controls.Add(this.deviceTree);
      this.devicePanel.AutoScroll = true;
      this.devicePanel.Dock = DockStyle.Fill;
      this.devicePanel.Visible = false;
      // 
      // flowPanel
      // 
      this.flowPanel.AutoScroll = true;
      this.flowPanel.Dock = DockStyle.Fill;
      this.flowPanel.FlowDirection = FlowDirection.TopDown;
      this.flowPanel.WrapContents = false;
      // 
      // Form1
      // 
      this.ClientSize = new Size(1100, 650);
      this.moduleHost.DockManager = new NDockManager(this);
      this.moduleHost.DockManager.AddDocument(new NUIDocument(Resources.TitleFrame, this.splitContainer));
      this.Controls.Add(this.toolStrip);
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = Resources.TitleFrame;
      this.Load += new EventHandler(this.OnLoad);
      this.FormClosing += new FormClosingEventHandler(this.OnFormClosing);
    }

    /// <summary>
    /// Добавление вкладки с таблицей.
    /// </summary>
    private void AddTab(string text, DataGridView grid, object dataSource)
    {
      // Users cannot add or delete rows in any grid: chains are added and removed only through the
      // toolbar, so that each Logic keeps its editor, and the variable arrays have a fixed length.
      grid.AllowUserToAddRows = false;
      grid.AllowUserToDeleteRows = false;
      grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
      grid.DataSource = dataSource;
      grid.Dock = DockStyle.Fill;
      grid.RowHeadersVisible = false;
      TabPage page = new TabPage(text);
      page.Controls.Add(grid);
      this.tabControl.TabPages.Add(page);
    }

    /// <summary>
    /// Загрузка формы: заставка показывается уже после главной формы, чтобы та была OpenForms[0].
    /// </summary>
    private void OnLoad(object sender, EventArgs e)
    {
      this.splitContainer.SplitterDistance = 300;
      this.moduleHost.Load();
      HelloForm hello = new HelloForm();
      this.components.Add(hello);
      hello.Show(this);
      // The timer is owned by components; Tick stops it before closing the splash, so the splash
      // is closed only once.
      Timer timer = new Timer(this.components);
      timer.Interval = 2000;
      timer.Tick += delegate { timer.Stop(); hello.Close(); };
      timer.Start();
    }

    /// <summary>
    /// Вкладка прибора показывает справа представление выбранного узла, остальные вкладки — цепи.
    /// </summary>
    private void OnTabChanged(object sender, EventArgs e)
    {
      // devicePanel and flowPanel both fill Panel2, and exactly one of them is visible at a time.
      this.devicePanel.Visible = this.tabControl.SelectedTab == this.devicePage;
      this.flowPanel.Visible = !this.devicePanel.Visible;
    }

    private void OnFormClosing(object sender, FormClosingEventArgs e)
    {
      if (!IsModified)
        return;
      DialogResult result = MessageBox.Show("Сохранить изменения?", Resources.TitleFrame, MessageBoxButtons.YesNoCancel);
      if (result == DialogResult.Yes)
        OnSave(sender, e);
      // Yes saves and then closes, No closes without saving, and Cancel keeps the form open.
      e.Cancel = result == DialogResult.Cancel;
    }

    /// <summary>
    /// Добавление логической цепи: строка в списке цепей и редактор на панели.
    /// </summary>
    internal LogicForm AddLogic(string name)
    {
      Logic logic = new Logic(name);
      // Index is the chain's 1-based position, taken from the count before the add; with two
      // chains present, the new chain gets 3.
      logic.Index = bindingSource.Count + 1;
      bindingSource.Add(logic);
      LogicForm form = new LogicForm(logic);
      flowPanel.Controls.Add(form);
      // The editor's title is updated only after Index is set and the editor has been placed on
      // the panel.
      form.UpdateNameForm();
      IsModified = true;
      return form;
    }

    private void OnAddLogic(object sender, EventArgs e)
    {
      // The default name follows the current count; with two chains present, the new one is named
      // "Цепь 3".
      AddLogic("Цепь " + (bindingSource.Count + 1));
    }

    private void OnDeleteLogic(object sender, EventArgs e)
    {
      // ToList takes a snapshot of the checked chains, so that removing them does not change the
      // collection being enumerated.
      foreach (Logic logic in bindingSource.Cast<Logic>().Where(item => item.FormLogic.Checked).ToList())
      {
        logic.FormLogic.Dispose();
        bindingSource.Remove(logic);
      }
      // The remaining chains are renumbered from 1; deleting chain 2 of 3 turns the old chain 3
      // into chain 2 and renames its editor.
      int index = 1;
      foreach (Logic logic in bindingSource)
      {
        logic.Index = index++;
        logic.FormLogic.UpdateNameForm();
      }
      // ResetBindings makes the grid show the new indices, which changed on the items without any
      // list notification.
      bindingSource.ResetBindings(false);
      IsModified = true;
    }

    /// <summary>
    /// Имя цепи, измененное в таблице, переносится в ее редактор.
    /// </summary>
    private void OnCellEndEdit(object sender, DataGridViewCellEventArgs e)
    {
      // Only edits to the name column are copied to the editor.
      if (e.ColumnIndex != Program.IndexColumnName)
        return;
      Logic logic = (Logic)bindingSource[e.RowIndex];
      logic.FormLogic.NameLogic = logic.Name;
      logic.FormLogic.UpdateNameForm();
      IsModified = true;
    }

    private void OnCurrentChanged(object sender, EventArgs e)
    {
      Logic logic = bindingSource.Current as Logic;
      if (logic != null && logic.FormLogic != null)
        flowPanel.ScrollControlIntoView(logic.FormLogic);
    }

    /// <summary>
    /// Цепи сети в порядке списка.
    /// </summary>
    internal List<Network> BuildNetworks()
    {
      return bindingSource.Cast<Logic>().Select(logic => logic.FormLogic.BuildNetwork(true)).ToList();
    }

    private void OnSave(object sender, EventArgs e)
    {
      using (SaveFileDialog dialog = new SaveFileDialog())
      {
        dialog.Filter = "Логические цепи (*.lgc)|*.lgc";
        if (dialog.ShowDialog(this) == DialogResult.OK)
          Save(dialog.FileName);
      }
    }

    private void OnOpen(object sender, EventArgs e)
    {
      using (OpenFileDialog dialog = new OpenFileDialog())
      {
        dialog.Filter = "Логические цепи (*.lgc)|*.lgc";
        if (dialog.ShowDialog(this) == DialogResult.OK)
          try
          {
            Open(dialog.FileName);
          }
          catch (Exception ex)
          {
            MessageBox.Show(ex.Message, Resources.TitleFrame, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          }
      }
    }

    /// <summary>
    /// Сохранение цепей, имен переменных, экранов и данных модулей прибора.
    /// </summary>
    internal void Save(string fileName)
    {
      moduleHost.Commit();
      // The order of these six Serialize calls is the file layout, and Open reads the parts back
      // in the same order.
      using (Stream stream = File.Create(fileName))
      {
        BinaryFormatter formatter = new BinaryFormatter();
        formatter.Serialize(stream, BuildNetworks());
        formatter.Serialize(stream, bindingInput);
        formatter.Serialize(stream, bindingOutput);
        formatter.Serialize(stream, bindingVariable);
        formatter.Serialize(stream, moduleHost.SerializeVisualization());
        formatter.Serialize(stream, moduleHost.SerializeModules());
      }
      IsModified = false;
    }

    /// <summary>
    /// Загрузка цепей, имен переменных, экранов и данных модулей прибора вместо текущих. Файл читается целиком прежде, чем
    /// что-либо меняется: файл не цепей оставляет все как было. Данных модулей нет в файлах, сохраненных до них.
    /// </summary>
    internal void Open(string fileName)
    {
      List<Network> networks;
      Array inputs, outputs, userVariables;
      byte[] visualization, modules;
      using (Stream stream = File.OpenRead(fileName))
      {
        BinaryFormatter formatter = new BinaryFormatter { Binder = new ProjectSerializationBinder() };
        networks = (List<Network>)formatter.Deserialize(stream);
        inputs = (InputVariable[])formatter.Deserialize(stream);
        outputs = (OutputVariable[])formatter.Deserialize(stream);
        userVariables = (UserVariable[])formatter.Deserialize(stream);
        // Files that end before the visualization part give an empty array; files that end before
        // the module part give null. Restore receives both.
        visualization = stream.Position < stream.Length ? (byte[])formatter.Deserialize(stream) : new byte[0];
        modules = stream.Position < stream.Length ? (byte[])formatter.Deserialize(stream) : null;
      }
      // Nothing changes until the whole file has been read, so a cast or deserialization failure
      // above leaves the form untouched.
      moduleHost.Restore(modules, visualization);
      // The loaded values are copied into the existing arrays rather than replacing them, because
      // the grids stay bound to these instances.
      Array.Copy(inputs, bindingInput, bindingInput.Length);
      Array.Copy(outputs, bindingOutput, bindingOutput.Length);
      Array.Copy(userVariables, bindingVariable, bindingVariable.Length);
      // Each editor is disposed before the list is cleared, because the list is the only path to
      // the editors.
      foreach (Logic logic in bindingSource)
        logic.FormLogic.Dispose();
      bindingSource.Clear();
      foreach (Network network in networks)
        AddLogic(network.Name).LoadNetwork(network);
      Refresh();
      // AddLogic set IsModified for each chain it added, so the flag is cleared after the load
      // completes.
      IsModified = false;
    }

    private void OnSettingPort(object sender, EventArgs e)
    {
      // The dialog edits the port settings of the same Device instance that programming later
      // uses.
      using (SettingSerialPort dialog = new SettingSerialPort(device))
        dialog.ShowDialog(this);
    }

    /// <summary>
    /// Компиляция цепей и программирование прибора.
    /// </summary>
    private void OnProgram(object sender, EventArgs e)
    {
      List<Network> networks = BuildNetworks();
      try
      {
        DeviceDescription description = MakeProgramFile(networks);
        // The program file read here is the one MakeProgramFile has just written to the same
        // Settings path.
        using (Stream stream = File.OpenRead(Settings.Default.ProgramFile))
        using (ProgrammingForm form = new ProgrammingForm(description, device, stream))
          form.ShowDialog(this);
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, Resources.TitleFrame, MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
    }

    /// <summary>
    /// Сборка проекта (цепи, экраны и модули дерева прибора) и запись кадров загрузчика в файл программы.
    /// </summary>
    internal DeviceDescription MakeProgramFile(List<Network> networks)
    {
      // The project image is built first, then written as loader frames to the program file, and
      // the device description is returned to configure the programming dialog.
      byte[] image = moduleHost.Build(networks);
      using (Stream stream = File.Create(Settings.Default.ProgramFile))
        moduleHost.WriteFrames(image, stream);
      return moduleHost.GetDeviceDescription();
    }
  }
}
