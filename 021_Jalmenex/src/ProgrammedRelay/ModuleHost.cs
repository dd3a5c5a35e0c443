using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CommandProcessor;
using Jalmenex.ExternalData;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.BoundaryObjects;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.ContainersVer2;
using Jalmenex.ProgrammableRelay.Series200;
using Jalmenex.ProgrammedRelay.Properties;
using Nevron.UI.WinForm.Controls;

namespace Jalmenex.ProgrammedRelay
{
  /// <summary>
  /// Рабочее место модулей: прибор из описания, модули, которые описание называет, и их узлы в дереве прибора.
  /// Выбранный узел показывает свое представление на панели.
  /// </summary>
  internal sealed partial class ModuleHost : IDeviceModuleHost, IAddOnHost
  {
    private readonly NTreeViewEx tree;
    private readonly Control viewPanel;
    private readonly ToolStrip toolStrip;
    private readonly SourceData sourceData = new SourceData();
    private readonly IEventAggregator eventAggregator = new EventAggregator();

    /// <summary>
    /// Модули расширения проекта и их слоты.
    /// </summary>
    private readonly Dictionary<IModelInfo, uint> deviceModules = new Dictionary<IModelInfo, uint>();

    /// <summary>
    /// Экземпляр прибора в проекте.
    /// </summary>
    private readonly Guid deviceUniqueId = Guid.NewGuid();

    private DeviceDescription description;
    private INodeContainer deviceContainer;

    /// <summary>
    /// Экспорты MEF сборки программы (IModule, IInputOutputModule) с рабочим местом и шиной событий.
    /// </summary>
    internal CompositionContainer Composition { get; private set; }

    public ModuleHost(NTreeViewEx tree, Control viewPanel, ToolStrip toolStrip)
    {
      this.tree = tree;
      this.viewPanel = viewPanel;
      this.toolStrip = toolStrip;
      tree.AfterSelect += this.OnAfterSelect;
      tree.NodeMouseClick += this.OnNodeMouseClick;
      propertyGrid.PropertyValueChanged += (sender, e) => ShowDataError(e.ChangedItem);
      propertyGrid.SelectedGridItemChanged += (sender, e) => ShowDataError(e.OldSelection);
    }

    /// <summary>
    /// Описание прибора из настроек (его полная форма, если она есть среди целей SourceData) и модули, которые оно называет.
    /// </summary>
    internal void Load()
    {
      using (Stream stream = File.OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Settings.Default.DeviceDescription)))
        description = DeviceDescription.LoadDescription(stream, DeviceDescriptionSerializer.CreateInstance());
      List<DeviceDescription> targets = sourceData.GetTargets().Where(item => item != null)
        .Select(stream => DeviceDescription.LoadDescription(stream, DeviceDescriptionSerializer.CreateInstance())).ToList();
      description = targets.FirstOrDefault(target => target.Equals(description)) ?? description;
      Compose();

      List<NCommand> addCommands = new List<NCommand>();
      Series200System series200 = description.DeviceFamily as Series200System;
      if (series200 != null)
        foreach (DeviceModuleDescription moduleDescription in series200.DeviceModules)
          addCommands.Add(CreateAddCommand(moduleDescription));
      if (series200 != null)
        addCommands.Add(CreateSelectModulesCommand());
      deviceContainer = new DeviceNodeContainer(description, addCommands);
      AddNode(tree.Nodes, deviceContainer);

      foreach (DeviceScreenDescription screen in description.DeviceFamily.DeviceScreens)
      {
        IModule module = (IModule)CreateInstance(screen.ClassName);
        module.Initialize(this);
        AddNode(((IModelFactory)module).CreateModel(new DeviceInfo(0)).CreateNodeContainer(this));
      }
      AddPins(deviceContainer.GetTreeNode().Nodes);
      AddInterfaces();
      AddContainersVer2Device(deviceContainer.GetTreeNode().Nodes);
      foreach (DeviceDescription target in targets.Where(target => !target.Equals(description)))
        new ModuleHost(this, target).AddContainersVer2Device(tree.Nodes);
      deviceContainer.GetTreeNode().Expand();
      foreach (IAddOnModule addOn in Composition.GetExportedValues<IAddOnModule>())
        AddCommand(addOn.GetCommand(this));
      LoadVisualization();
    }

    /// <summary>
    /// Экспорты MEF сборки программы с этим рабочим местом и шиной событий.
    /// </summary>
    private void Compose()
    {
      Type[] types;
      try
      {
        types = typeof(ModuleHost).Assembly.GetTypes();
      }
      catch (ReflectionTypeLoadException e)
      {
        // Под Mono нет WPF: типы на его основе не загружаются.
        types = e.Types.Where(type => type != null).ToArray();
      }
      // Только классы с [Export]: члены прочих классов могут ссылаться на WPF, которого под Mono нет.
      Composition = new CompositionContainer(new TypeCatalog(types.Where(type => type.IsDefined(typeof(ExportAttribute), false))));
      Composition.ComposeExportedValue<IModuleHost>(this);
      Composition.ComposeExportedValue<IDeviceModuleHost>(this);
      Composition.ComposeExportedValue<IParametersContainerModuleHost>(this);
      Composition.ComposeExportedValue(eventAggregator);
      Composition.ComposeExportedValue<ICommandProcessor>(new LogicCommandProcessor(this));
    }

    /// <summary>
    /// Команда дополнения на панели инструментов программы.
    /// </summary>
    private void AddCommand(ICommandDescription command)
    {
      ToolStripItem item = toolStrip.Items.Add(command.Text, command.Image, delegate
      {
        if (command.CanExecuteFunc == null || command.CanExecuteFunc())
          command.Command.Execute(() => new ITreeNodeDescription[0]);
      });
      item.ToolTipText = command.Description;
    }

    /// <summary>
    /// Экспорт MEF, который описание прибора называет по метаданным ModuleName.
    /// </summary>
    private T GetExport<T>(string moduleName)
    {
      return Composition.GetExports<T, IDictionary<string, object>>().Single(export => Equals(export.Metadata["ModuleName"], moduleName)).Value;
    }

    /// <summary>
    /// Класс, названный в описании прибора: библиотеки модулей собраны в сборку программы, под каким бы именем их ни называло описание.
    /// </summary>
    private static object CreateInstance(string className)
    {
      return Activator.CreateInstance(typeof(ModuleHost).Assembly.GetType(className, true), true);
    }

    /// <summary>
    /// Команда узла прибора: добавить модуль расширения в свободный слот.
    /// </summary>
    private NCommand CreateAddCommand(DeviceModuleDescription moduleDescription)
    {
      IDeviceModules modules = (IDeviceModules)CreateInstance(moduleDescription.ModuleFactory);
      modules.Initialize(this);
      int hardwareId = int.Parse(moduleDescription.HardwareDev);
      IModule module = modules.GetDeviceModules().Single(item => item is IEquatable<int> && ((IEquatable<int>)item).Equals(hardwareId));
      extensionModules.Add(module);
      NCommand command = new NCommand(new NCommandProperties { Text = module.GetTypeName() });
      command.Click += delegate { AddModule(module); };
      return command;
    }

    /// <summary>
    /// Модуль расширения в свободном слоте, если прибор допускает еще один.
    /// </summary>
    internal INodeContainer AddModule(IModule module)
    {
      if (deviceModules.Count >= description.ModulesCount)
        return null;
      IModelInfo model = ((IModelFactory)module).CreateModel(new DeviceInfo((int)GetFreeSlotNumber()));
      INodeContainer container = module.CreateNodeContainer(model);
      AddNode(container);
      return container;
    }

    private void AddNode(INodeContainer container)
    {
      AddNode(deviceContainer.GetTreeNode().Nodes, container);
    }

    private static void AddNode(NTreeNodeCollection nodes, INodeContainer container)
    {
      nodes.Add(container.GetTreeNode());
    }

    /// <summary>
    /// Контекстное меню узла — команды, которые модуль держит у узла в момент щелчка: модуль их меняет (интерфейс при смене режима)
    /// и сам добавляет узлы (приборы интерфейса).
    /// </summary>
    private void OnNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
    {
      TreeNodeEx node = e.Node as TreeNodeEx;
      if (e.Button != MouseButtons.Right || node == null || node.ContextCommands.Count == 0)
        return;
      NContextMenu menu = new NContextMenu();
      menu.Commands.AddRange(node.ContextCommands);
      menu.Show(tree, e.Location);
    }

    private void OnAfterSelect(object sender, TreeViewEventArgs e)
    {
      viewPanel.Controls.Clear();
      SelectPin(e.Node);
      TreeNodeEx node = e.Node as TreeNodeEx;
      if (node == null || node.ParamsContainer == null || node.ParamsContainer.Content == null)
        return;
      Control content = node.ParamsContainer.Content;
      content.Dock = DockStyle.Fill;
      viewPanel.Controls.Add(content);
      Control top = node.ParamsContainer.TopControl;
      if (top != null)
      {
        top.Dock = DockStyle.Top;
        viewPanel.Controls.Add(top);
      }
    }

    #region IModuleHost

    public NCommand[] GetContextCommands(TreeNodeEx ownerNode)
    {
      return new NCommand[0];
    }

    public uint GetFreeSlotNumber()
    {
      uint slot = 1;
      while (deviceModules.ContainsValue(slot))
        slot++;
      return slot;
    }

    public NTreeNode GetSelectedTreeNode()
    {
      return tree.SelectedNode as NTreeNode;
    }

    #endregion

    #region IDeviceModuleHost

    public INodeContainer GetDeviceModuleContainer()
    {
      return deviceContainer;
    }

    public void AddDeviceModule(IModelInfo deviceModuleModel)
    {
      deviceModules[deviceModuleModel] = GetFreeSlotNumber();
    }

    public void RemoveDeviceModule(IModelInfo deviceModuleModel)
    {
      deviceModules.Remove(deviceModuleModel);
      foreach (TreeNodeEx node in deviceContainer.GetTreeNode().Nodes.OfType<TreeNodeEx>().ToList())
        if (node.ParamsContainer.GetModelInfo() == deviceModuleModel)
        {
          viewPanel.Controls.Clear();
          node.Dispose();
        }
    }

    /// <summary>
    /// Элемент проекта — переменная программы.
    /// </summary>
    public T GetElement<T>(Guid elementId)
    {
      IVariableDescriptor variable;
      return variables.TryGetValue(elementId, out variable) && variable is T ? (T)variable : default(T);
    }

    public void Sort(NTreeNodeCollection nodeCollection)
    {
      NTreeNode[] nodes = nodeCollection.Cast<NTreeNode>().OrderBy(node => node.Text).ToArray();
      foreach (NTreeNode node in nodes)
        nodeCollection.Remove(node);
      nodeCollection.AddRange(nodes);
    }

    public bool SelectVariableDescriptor(VariableType variableType, ref IVariableDescriptor variableDescriptor)
    {
      IVariableDescriptor selected = ShowVariables(GetVariables(new[] { variableType }), variableDescriptor);
      variableDescriptor = selected ?? variableDescriptor;
      return selected != null;
    }

    #endregion

    #region IAddOnHost

    public Version GetJalmenexLogicVersion()
    {
      return typeof(ModuleHost).Assembly.GetName().Version;
    }

    #endregion

    #region IShowingMessage, IDeviceDescriptor, IModuleDescriptionSource, IWaitingOperation

    public DialogResult ShowMessage(string text, MessageBoxButtons buttons, Image image)
    {
      return MessageBoxEx.Show(text, Resources.TitleFrame, buttons, image, tree.FindForm());
    }

    public DeviceDescription GetDeviceDescription()
    {
      return description;
    }

    public IEnumerable<DeviceDescription> GetModuleDescriptions()
    {
      return sourceData.GetModuleTargets().Select(stream => DeviceDescription.LoadDescription(stream, DeviceDescriptionSerializer.CreateInstance())).ToList();
    }

    public IDisposable CreateWaitCursor()
    {
      return new WaitCursor(tree.FindForm());
    }

    #endregion
  }
}
