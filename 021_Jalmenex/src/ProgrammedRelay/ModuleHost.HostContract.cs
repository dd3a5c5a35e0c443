using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.Windows.Forms;
using CommandProcessor;
using Jalmenex.ContainersVer2Module.DomainLayer.Entities;
using Jalmenex.ExternalInterfaces;
using Jalmenex.General;
using Jalmenex.ProgrammableRelay;
using Managers;
using Nevron.Diagram;
using Nevron.Diagram.WinForm;
using Nevron.UI.WinForm.Controls;

namespace Jalmenex.ProgrammedRelay
{
  /// <summary>
  /// Модуль визуализации (редактор экранов), который называет дисплей описания прибора, и то, что рабочее место дает ему:
  /// вкладки документов, библиотеку и свойства, команды, признак изменения проекта.
  /// </summary>
  internal sealed partial class ModuleHost : IHostContract, IModifiedEventHandler, IEventHandler
  {
    private readonly CommandManager commandManager = new CommandManager();
    private readonly ToolTip toolTip = new ToolTip();
    private bool isScreenGridEnabled;
    private int screenGridStep = 8;

    /// <summary>
    /// Модуль визуализации проекта, если у прибора есть дисплей.
    /// </summary>
    internal IModuleVisualization Visualization { get; private set; }

    /// <summary>
    /// Модуль из VisualizationModuleClass дисплея: менеджер экранов у левого края, его команды на панели инструментов программы.
    /// </summary>
    private void LoadVisualization()
    {
      BaseDisplayDescriptor display = description.DeviceFamily.Display;
      // Without a display or a module class, Visualization stays null. Callers such as
      // SerializeVisualization check for that.
      if (display == null || string.IsNullOrEmpty(display.VisualizationModuleClass))
        return;
      AddLibraryAndPropertyPanels();
      // Родные библиотеки графического дисплея (Visu*.dll) — там, где модуль их ищет: в каталоге данных программы для этого процесса.
      string libraries = System.IO.Path.Combine(Application.UserAppDataPath, "Bin", System.Diagnostics.Process.GetCurrentProcess().Id.ToString(), "PR");
      System.IO.Directory.CreateDirectory(libraries);
      foreach (string library in System.IO.Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "Visu*.dll"))
        System.IO.File.Copy(library, System.IO.Path.Combine(libraries, System.IO.Path.GetFileName(library)), true);
      Visualization = (IModuleVisualization)CreateInstance(display.VisualizationModuleClass);
      Visualization.Initialize(this, this, eventAggregator);
      Visualization.InitializeScreensManager(true);
      foreach (NCommand command in Visualization.GetCommands(DockManager))
        toolStrip.Items.Add(command.Properties.Text, command.Properties.ImageInfo.Image, delegate { command.PerformClick(); });
      // Панель инструментов программы — над пристыкованными панелями.
      toolStrip.SendToBack();
      // The module is disposed when the main form closes, not when the host is dropped.
      tree.FindForm().FormClosed += delegate { Visualization.Dispose(); };
    }

    /// <summary>
    /// Экраны проекта для его файла (пусто, если дисплея нет).
    /// </summary>
    internal byte[] SerializeVisualization()
    {
      // No display gives an empty array. DeserializeVisualization skips empty data, so this
      // round-trips.
      return Visualization == null ? new byte[0] : Visualization.Serialize().ToArray();
    }

    internal void DeserializeVisualization(byte[] data)
    {
      if (Visualization != null && data.Length > 0)
        Visualization.Deserialize(data);
    }

    #region IHostContract

    public IVariableDescriptor EmptyVariableDescriptor
    {
      get { return EmptyVariable.Instance; }
    }

    public void OnItemSelected(IProperty property)
    {
      SelectPropertyElement(property);
    }

    public void OnNameScreenChanged(string name, Control control)
    {
      foreach (NUIDocument document in GetDocumentTabs().Where(document => document.Client == control))
        document.Text = name;
    }

    public void OnDeletingContainer(Control container)
    {
      foreach (NUIDocument document in GetDocumentTabs().Where(document => document.Client == container))
        RemoveContainer(document);
    }

    public void OnAddingContainer(Control container, string title)
    {
      AddContainer(container, title);
    }

    /// <summary>
    /// Масштаб задает панель инструментов самого редактора экрана.
    /// </summary>
    public void OnChangeScaleValue(NComboBoxCommand command)
    {
    }

    /// <summary>
    /// Сетку включает панель инструментов самого редактора экрана.
    /// </summary>
    public void OnGridEnabled(object drawingView)
    {
    }

    public void SelectPropertyElement(object property, string title = null)
    {
      propertyGrid.SelectedObject = property;
    }

    public CommandManager GetCommandManager()
    {
      return commandManager;
    }

    public void SetTooltipElement(NDrawingView view, string title = null, string content = null)
    {
      // When both are given, content wins over title.
      toolTip.SetToolTip(view, content ?? title);
    }

    /// <summary>
    /// Библиотека показывает элементы, которые дает главный вид открытой вкладки.
    /// </summary>
    public void ReinitializeLibrary(IViewPanel panel)
    {
      // Old tabs are cleared first, so the library shows only the elements of the panel just
      // opened.
      LibraryBrowser.TabPages.Clear();
      panel.GetMainView().InitializeLibrary(typeof(NLibraryDocument));
    }

    public void SetModifiedProject()
    {
      Form1 form = tree.FindForm() as Form1;
      // The form may not be a Form1; in that case the flag is not set.
      if (form != null)
        form.IsModified = true;
    }

    public ISourceData GetSourceData()
    {
      return sourceData;
    }

    /// <summary>
    /// Переменных логики у этого рабочего места нет.
    /// </summary>
    public ISourceVariables GetSourceVariables()
    {
      return null;
    }

    public IModifiedEventHandler GetModifiedEventHandler()
    {
      return this;
    }

    public IVariableDescriptor GetVariableDescriptor(Guid idDocument, Guid idVariableDescriptor)
    {
      // Descriptors are looked up by id alone; the document id is not used.
      return GetVariableDescriptor(idVariableDescriptor);
    }

    /// <summary>
    /// Изменение экрана уже видно во вкладке его редактора.
    /// </summary>
    public void UpdateTitleDocument(NDrawingDocument doc)
    {
    }

    /// <summary>
    /// Цепи не зависят от экранов: обновлять нечего.
    /// </summary>
    public void UpdateUserProgram()
    {
    }

    public string DevicePackageLocation
    {
      get { return AppDomain.CurrentDomain.BaseDirectory; }
    }

    public string ImagePackagePath
    {
      get { return AppDomain.CurrentDomain.BaseDirectory; }
    }

    public IVariableDescriptor GetVariableDescriptor(Guid idVariableDescriptor)
    {
      return GetElement<IVariableDescriptor>(idVariableDescriptor);
    }

    public IVariableSource GetVariableSource()
    {
      return this;
    }

    /// <summary>
    /// Переменная в переменных программы; если переменная с ее идентификатором уже есть, то она.
    /// </summary>
    public IVariableDescriptor AddVariable(IVariableDescriptor variableDescriptor)
    {
      IVariableDescriptor existing;
      // A duplicate id keeps the first descriptor and returns it. Callers must use the result, not
      // their own argument.
      return variables.TryGetValue(variableDescriptor.UniqueId, out existing) ? existing : variables[variableDescriptor.UniqueId] = variableDescriptor;
    }

    public void ShowWarningToUser(string message)
    {
      ShowMessage(message, MessageBoxButtons.OK, JalmenexSystemImages.Exclamation);
    }

    /// <summary>
    /// Переменные — их идентификаторы через ';'.
    /// </summary>
    public string PackVariablesToString(IEnumerable<IVariableDescriptor> variables)
    {
      // Ids are joined with ';' with no escaping. UnpackVariablesFromString splits on the same
      // character.
      return string.Join(";", variables.Select(variable => variable.UniqueId));
    }

    public Task<IEnumerable<IVariableDescriptor>> UnpackVariablesFromString(string variables)
    {
      // Empty entries are skipped and ids without a descriptor are dropped. A malformed id makes
      // Guid.Parse throw FormatException. The task is already completed when returned.
      return Task.FromResult<IEnumerable<IVariableDescriptor>>(variables.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
        .Select(id => GetVariableDescriptor(Guid.Parse(id))).Where(variable => variable != null).ToList());
    }

    public ISurrogateSelector CreateVariableSurrogateSelector()
    {
      return new SurrogateSelector();
    }

    public void AttachToModifiedEvent(NDrawingDocument document)
    {
      document.Modified += OnDocumentModified;
    }

    public void DetachFromModifiedEvent(NDrawingDocument document)
    {
      document.Modified -= OnDocumentModified;
    }

    private void OnDocumentModified(NDocumentEventArgs args)
    {
      SetModifiedProject();
    }

    public IEnumerable<NUIDocument> GetDocumentTabs()
    {
      return DockManager.Documents;
    }

    public void AddContainer(Control container, string title)
    {
      DockManager.AddDocument(new NUIDocument(title, container));
      IViewPanel panel = container as IViewPanel;
      if (panel != null)
        ReinitializeLibrary(panel);
    }

    public void ActivateContainer(NUIDocument container)
    {
      ((TabControl)container.Parent).SelectedTab = container;
    }

    public void RemoveContainer(NUIDocument container)
    {
      // The document is removed from the dock manager before it is disposed.
      DockManager.RemoveDocument(container);
      container.Dispose();
    }

    public (bool IsGridEnabled, int GridStep) GetScreenGridSettings()
    {
      return (isScreenGridEnabled, screenGridStep);
    }

    public void UpdateScreenGridSettings(bool isGridEnabled, int gridStep)
    {
      isScreenGridEnabled = isGridEnabled;
      screenGridStep = gridStep;
    }

    /// <summary>
    /// События переменных графического модуля (связи переменных с экранами): рабочее место ведет по ним ссылки на свои
    /// переменные.
    /// </summary>
    public IEventHandler GetVariableEventHandler()
    {
      return this;
    }

    void IEventHandler.Handle(Event @event)
    {
      IVariableDescriptor variable;
      switch (@event)
      {
        case VisualizationContext.Messages.Events.VariableLinkedEvent linked:
          LinkVariable(new VisualizationContext.Messages.VariableLink(linked.VariableUniqueId, linked.TargetUniqueId, linked.TargetPath, linked.Direction));
          break;
        case VisualizationContext.Messages.Events.VariableLinksDeserializedEvent deserialized:
          // Iterates over a copy of the links.
          foreach (VisualizationContext.Messages.VariableLink link in deserialized.VariableLinks.ToList())
            LinkVariable(link);
          break;
        case VisualizationContext.Messages.Events.VariableUnlinkedEvent unlinked:
          // Unlinking a variable this host does not know does nothing.
          if (variables.TryGetValue(unlinked.VariableUniqueId, out variable))
            variable.RemoveAllVariableReferences(unlinked.TargetUniqueId);
          break;
        case VisualizationContext.Messages.Events.VariableReferenceActionChangedEvent changed:
          foreach (ScreenReference reference in ScreenReferences(changed.TargetUniqueId).Where(item => item.VariableUniqueId == changed.VariableUniqueId))
            reference.Direction = changed.Direction;
          break;
        case VisualizationContext.Messages.Events.ElementPropertyPathChangedEvent moved:
          foreach (ScreenReference reference in ScreenReferences(moved.TargetUniqueId))
            reference.Path = string.Join(".", moved.TargetPath.Segments);
          break;
      }
    }

    public BaseCommandProcessor CreateLogicCommandProcessor(ICommandProcessor visualizationContext)
    {
      // Each call creates a new processor, separate from the one registered in Compose; the
      // visualization context is not used.
      return new LogicCommandProcessor(this);
    }

    public Assembly GetVisualizationResources()
    {
      return typeof(ModuleHost).Assembly;
    }

    #endregion
  }
}
