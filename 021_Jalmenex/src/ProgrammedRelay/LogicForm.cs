using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jalmenex.ProgrammedRelay
{
  /// <summary>
  /// Элемент управления для визуального задания логической цепи.
  /// </summary>
  public class LogicForm : UserControl
  {

    //=== Вложенные элементы ====================================================

    private System.ComponentModel.IContainer components = null;
    internal System.Windows.Forms.FlowLayoutPanel flowCommonPanel;
    private System.Windows.Forms.Panel panel1;

    //=== Методы класса =========================================================

    /// <summary>
    /// Удаление неуправляемых ресурсов.
    /// </summary>
    /// <param name="disposing">Признак совместного удаления неуправляемых и управляемых ресурсов.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Инициализация компонентов.
    /// </summary>
    private void InitializeComponent()
    {
      this.flowCommonPanel = new System.Windows.Forms.FlowLayoutPanel();
      this.panel1 = new System.Windows.Forms.Panel();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // flowCommonPanel
      // 
      this.flowCommonPanel.AutoSize = true;
      this.flowCommonPanel.BackColor = System.Drawing.SystemColors.ControlLight;
      this.flowCommonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.flowCommonPanel.ForeColor = System.Drawing.SystemColors.ControlText;
      this.flowCommonPanel.Location = new System.Drawing.Point(0, 0);
      this.flowCommonPanel.Name = "flowCommonPanel";
      this.flowCommonPanel.Size = new System.Drawing.Size(459, 99);
      this.flowCommonPanel.TabIndex = 1;
      this.flowCommonPanel.Layout += new System.Windows.Forms.LayoutEventHandler(this.flowCommonPanel_Layout);
      // 
      // panel1
      // 
      this.panel1.AutoSize = true;
      this.panel1.Controls.Add(this.flowCommonPanel);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Location = new System.Drawing.Point(0, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(459, 99);
      this.panel1.TabIndex = 2;
      // 
      // LogicForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoSize = true;
      this.BackColor = System.Drawing.SystemColors.ControlLight;
      this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.Controls.Add(this.panel1);
      this.Name = "LogicForm";
      this.Size = new System.Drawing.Size(459, 99);
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    //=== Члены класса ==========================================================

    //--- Свойства -----------------------------------------------------------

    /// <summary>
    /// Ссылка на логику.
    /// </summary>
    internal Logic PtrLogic
    {
      get { return ptrLogic; }
    }

    /// <summary>
    /// Возвращает или задает состояние элемента.
    /// </summary>
    internal bool Checked
    {
      get { return checkLogic.Checked; }
      set { checkLogic.Checked = value; }
    }

    /// <summary>
    /// Определяет формируемое имя логики.
    /// </summary>
    internal string FullNameLogic
    {
      get
      {
        // Same text that UpdateNameForm puts on the check box.
        return String.Format("Номер цепи: {0}. Название: {1}",
          PtrLogic.Index, Name);
      }
    }

    /// <summary>
    /// Возвращает или задает имя логической цепи.
    /// </summary>
    internal string NameLogic
    {
      get { return Name; }
      set { Name = value; }
    }

    /// <summary>
    /// Интерфейс IF для логической цепи.
    /// </summary>
    private LogicPanelIF LogicIF
    {
      // Relies on the order set in AddLogic: the check box is control 0, the IF panel 1 and the
      // THEN panel 2. Adding or reordering controls in flowCommonPanel breaks this cast and the
      // one in LogicTHEN.
      get { return (LogicPanelIF)flowCommonPanel.Controls[1]; }
    }

    /// <summary>
    /// Интерфейс THEN для логической цепи.
    /// </summary>
    private LogicPanelTHEN LogicTHEN
    {
      get { return (LogicPanelTHEN)flowCommonPanel.Controls[2]; }
    }

    //--- Данные  ------------------------------------------------------------

    /// <summary>
    /// Ссылка на логику.
    /// </summary>
    private Logic ptrLogic;

    /// <summary>
    /// контрол для работы со состоянием логической цепи.
    /// </summary>
    private CheckBox checkLogic = new CheckBox();

    //--- Методы -------------------------------------------------------------
    /// <summary>
    /// Создание элемента управления с остальными потомками.
    /// </summary>
    /// <param name="logic">Логика.</param>
    public LogicForm(Logic logic)
    {
      // InitializeComponent calls this.SuspendLayout and this.ResumeLayout(false), which bind to
      // the new methods below while flowCommonPanel is still empty.
      InitializeComponent();

      // The panels take the logic directly, because ptrLogic is only set below.
      LogicPanelIF    logIF   = new LogicPanelIF(logic, this);
      LogicPanelTHEN logTHEN = new LogicPanelTHEN(logic, this);

      checkLogic.AutoSize = true;
      checkLogic.ForeColor = Color.Navy;

      checkLogic.CheckedChanged += OnCheckedChanged;

      ptrLogic = logic;
      // The logic keeps a reference back to this control.
      ptrLogic.FormLogic = this;
      // Control.Name doubles as the chain name; NameLogic reads and writes it.
      Name = logic.Name;

      AddLogic(logIF, logTHEN);
    }

    /// <summary>
    /// Обновление имени логической цепи на форме.
    /// </summary>
    internal void UpdateNameForm()
    {
      checkLogic.Text = String.Format("Номер цепи: {0}. Название: {1}",
         PtrLogic.Index, NameLogic);
    }

    /// <summary>
    /// Добавление новой логической цепи в общий элемент.
    /// </summary>
    /// <param name="panelIF">Панель условий IF.</param>
    /// <param name="panelTHEN">Панель действий THEN.</param>
    private void AddLogic(LogicPanelIF panelIF, LogicPanelTHEN panelTHEN)
    {
      flowCommonPanel.SuspendLayout();

      // The order of these additions fixes the indexes that LogicIF and LogicTHEN read. Flow
      // breaks put the check box and each panel on a line of its own.
      flowCommonPanel.Controls.Add(checkLogic);
      flowCommonPanel.SetFlowBreak(checkLogic, true);


      // Доступ к условиям IF.
      flowCommonPanel.Controls.Add(panelIF);
      flowCommonPanel.SetFlowBreak(panelIF, true);

      // доступ к действию THEN.
      flowCommonPanel.Controls.Add(panelTHEN);
      flowCommonPanel.SetFlowBreak(panelTHEN, true);

      flowCommonPanel.ResumeLayout();
    }

    /// <summary>
    /// Обработка изменения состояния элемента.
    /// </summary>
    /// <param name="sender">Объект.</param>
    /// <param name="e">Аргументы.</param>
    private void OnCheckedChanged(object sender, EventArgs e)
    {
      CheckBox ctrl = sender as CheckBox;
      if (ctrl != null)
      {
        // A checked chain is highlighted with the caption color.
        flowCommonPanel.BackColor = ctrl.Checked ? SystemColors.ActiveCaption : SystemColors.ControlLight;
      }
    }

    /// <summary>
    /// Создает цепь сети.
    /// </summary>
    /// <param name="visible">Признак видимой цепи сети.</param>
    /// <returns>Цепь сети.</returns>
    internal Network BuildNetwork(bool visible)
    {

      // Both panels add their part to the same network, with IF first.
      Network network = new Network(NameLogic, visible);
      //Генерация значений условий IF.
      LogicIF.Build(network);
      //Генерация значений действия THEN.
      LogicTHEN.Build(network);

      return network;
    }

    protected override void OnParentChanged(EventArgs e)
    {
      // Sizing applies only when the host is a FlowLayoutPanel. panel1 is at least the parent's
      // width minus its horizontal margin and another 25; a 500 px parent with 3 px margins gives
      // 469. The flow panel may not grow wider than panel1, so content wraps and grows downward.
      FlowLayoutPanel panel = Parent as FlowLayoutPanel;

      if (panel != null)
      {
        panel1.MinimumSize = new Size(
          panel.Size.Width - panel.Margin.Horizontal - 25, 0);
        flowCommonPanel.MaximumSize = new Size(panel1.Size.Width,
          Int32.MaxValue);
      }
    }

    /// <summary>
    /// Остановка отображения формы.
    /// </summary>
    internal new void SuspendLayout()
    {
      base.SuspendLayout();

      flowCommonPanel.SuspendLayout();

      // Fewer than three controls means the IF and THEN panels are not added yet, as during
      // InitializeComponent, and the casts would fail.
      if (flowCommonPanel.Controls.Count > 2)
      {
        LogicIF.SuspendLayout();
        LogicTHEN.SuspendLayout();
      }
    }

    /// <summary>
    /// Возобновление показа формы.
    /// </summary>
    internal new void ResumeLayout()
    {
      // Resumes with an immediate layout.
      ResumeLayout(true);
    }

    /// <summary>
    /// Возобновление показа формы.
    /// </summary>
    /// <param name="value">Признак немедленного возобновления.</param>
    internal new void ResumeLayout(bool value)
    {
      // Inner panels resume first, in the reverse of the order used in SuspendLayout.
      if (flowCommonPanel.Controls.Count > 2)
      {
        LogicIF.ResumeLayout();
        LogicTHEN.ResumeLayout();
      }

      flowCommonPanel.ResumeLayout();

      base.ResumeLayout(value);
    }

    private void flowCommonPanel_Layout(object sender, LayoutEventArgs e)
    {

    }

    /// <summary>
    /// Загрузка значений цепи.
    /// </summary>
    /// <param name="network">Цепь сети.</param>
    internal void LoadNetwork(Network network)
    {
      // Layout is held while both panels load, so the form is laid out once rather than after
      // every change.
      SuspendLayout();
      //Запись значений условия IF.
      LogicIF.LoadNetwork(network);
      //Запись значения действия THEN.
      LogicTHEN.LoadNetwork(network);
      ResumeLayout();
    }
  }
}
