using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Jalmenex.DeviceModules.Models;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ProgrammableRelay;
using Jalmenex.Visualization.Infrastructure.Details.Serialization;
using Nevron.UI.WinForm.Controls;

namespace Jalmenex.ProgrammedRelay
{
  /// <summary>
  /// Данные модулей дерева прибора в файле проекта: модели узлов модулей (каждая [Serializable] вместе со своей фабрикой узла),
  /// листы свойств входов и выходов, типы выходных элементов, хранимые модели контейнеров прибора ContainersVer2, связи его
  /// параметров с переменными и переменные сети. Открытие ставит узлы восстановленных моделей на место прежних.
  /// </summary>
  internal sealed partial class ModuleHost
  {
    /// <summary>
    /// Рабочие места еще одних приборов программы (целей SourceData) в порядке дерева.
    /// </summary>
    private readonly List<ModuleHost> devices = new List<ModuleHost>();

    /// <summary>
    /// Узел параметров прибора ContainersVer2, если он есть.
    /// </summary>
    private INodeContainer parametersRoot;

    /// <summary>
    /// Данные модулей проекта: переменные сети и данные каждого прибора (сначала этого рабочего места, затем еще одних приборов).
    /// </summary>
    [Serializable]
    private sealed class ProjectData
    {
      public List<NetworkVariable> Variables;
      public List<DeviceData> Devices;
    }

    [Serializable]
    private sealed class DeviceData
    {
      /// <summary>
      /// Модели узлов модулей прибора (экраны, интерфейсы, модули расширения) и место каждого узла среди узлов прибора.
      /// </summary>
      public List<IModelInfo> Models;
      public List<int> Places;

      /// <summary>
      /// Листы свойств входов и выходов в порядке описания; лист, значения которого хранит контейнер прибора, — null.
      /// </summary>
      public List<IDynamicElementProperties> Sheets;
      public List<string> OutputElementTypes;
      public List<IModelInfo> StoreModels;

      /// <summary>
      /// Связи параметров прибора: идентификатор параметра и переменной.
      /// </summary>
      public List<KeyValuePair<int, Guid>> Links;
    }

    internal byte[] SerializeModules()
    {
      ProjectData data = new ProjectData
      {
        Variables = variables.Values.OfType<NetworkVariable>().ToList(),
        Devices = new[] { this }.Concat(devices).Select(host => host.GetDeviceData()).ToList()
      };
      using (MemoryStream stream = new MemoryStream())
      {
        new BinaryFormatter().Serialize(stream, data);
        return stream.ToArray();
      }
    }

    /// <summary>
    /// Данные модулей (null — файл без них: дерево остается как есть) и экраны проекта. Данные модулей читаются целиком до
    /// того, как что-либо в дереве меняется; переменные сети восстанавливаются раньше экранов, которые с ними связаны.
    /// </summary>
    internal void Restore(byte[] modules, byte[] visualization)
    {
      if (modules != null)
      {
        ProjectData data;
        using (MemoryStream stream = new MemoryStream(modules))
          data = (ProjectData)new BinaryFormatter { Binder = new ProjectSerializationBinder() }.Deserialize(stream);
        viewPanel.Controls.Clear();
        SelectPropertyElement(null);
        foreach (Guid id in variables.Where(item => item.Value is NetworkVariable).Select(item => item.Key).ToList())
          variables.Remove(id);
        foreach (NetworkVariable variable in data.Variables)
        {
          variable.OwnerUniqueId = deviceUniqueId;
          variables[variable.UniqueId] = variable;
        }
        links.Clear();
        foreach (var pair in new[] { this }.Concat(devices).Zip(data.Devices, (host, device) => new { host, device }))
          pair.host.Restore(pair.device);
      }
      DeserializeVisualization(visualization);
    }

    private DeviceData GetDeviceData()
    {
      List<TreeNodeEx> modules = GetModuleNodes().ToList();
      return new DeviceData
      {
        Models = modules.Select(node => node.ParamsContainer.GetModelInfo()).ToList(),
        Places = modules.Select(node => node.Index).ToList(),
        Sheets = GetPinNodes().Select(node => pins[node].Properties is IDynamicContainerProperty ? null : pins[node].Properties).ToList(),
        OutputElementTypes = outputElementTypes.Keys.Select(parameter => parameter.Value).ToList(),
        StoreModels = storeModels.Values.ToList(),
        Links = links.Where(link => link.Key.Item1 == deviceUniqueId).Select(link => new KeyValuePair<int, Guid>(link.Key.Item2, link.Value.UniqueId)).ToList()
      };
    }

    private void Restore(DeviceData data)
    {
      if (deviceContainer != null)
      {
        NTreeNodeCollection nodes = deviceContainer.GetTreeNode().Nodes;
        foreach (TreeNodeEx node in GetModuleNodes().ToList())
        {
          nodes.Remove(node);
          node.Dispose();
        }
        deviceModules.Clear();
        interfaceModels.Clear();
        for (int i = 0; i < data.Models.Count; i++)
        {
          IModelInfo model = data.Models[i];
          INodeContainer container = model.CreateNodeContainer(this);
          nodes.Insert(Math.Min(data.Places[i], nodes.Count), container.GetTreeNode());
          if (model is DeviceModuleModel)
            deviceModules[model] = ((DeviceModuleModel)model).SlotNumber;
          if (model is IRs485InterfaceInfo)
            AddInterfaceInfo(model);
          AddChildren(container, model.GetModelChildren());
          container.GetTreeNode().Expand();
        }
      }
      foreach (KeyValuePair<int, Guid> link in data.Links.Where(link => variables.ContainsKey(link.Value)))
        links[Tuple.Create(deviceUniqueId, link.Key)] = variables[link.Value];
      storeModels.Clear();
      SaveContainerStoreModels(data.StoreModels, deviceUniqueId);
      if (parametersRoot != null)
        RecreateParametersRoot();
      RestoreSheets(data.Sheets);
      foreach (var pair in outputElementTypes.Keys.Zip(data.OutputElementTypes, (parameter, value) => new { parameter, value }))
        pair.parameter.Value = pair.value;
      ShowOutputElementTypes();
    }

    /// <summary>
    /// Узел параметров прибора ContainersVer2 заново (его страницы читают хранимые модели, когда создаются), на прежнем месте.
    /// </summary>
    private void RecreateParametersRoot()
    {
      NTreeNode old = parametersRoot.GetTreeNode();
      NTreeNodeCollection nodes = old.OwnerCollection;
      int index = old.Index;
      nodes.Remove(old);
      old.Dispose();
      // Входы и выходы, которые были в узле параметров, ушли вместе с ним.
      foreach (TreeNode node in pins.Keys.Where(node => node.TreeView == null).ToList())
        pins.Remove(node);
      foreach (IParameter parameter in outputElementTypes.Where(item => item.Value.TreeView == null).Select(item => item.Key).ToList())
        outputElementTypes.Remove(parameter);
      AddContainersVer2Device(nodes);
      NTreeNode root = parametersRoot.GetTreeNode();
      nodes.Remove(root);
      nodes.Insert(index, root);
    }

    /// <summary>
    /// Лист свойств входа или выхода из файла: он снова связан со своим пином (IDynamicElementProperties.OnDeserialized), а узел
    /// входа или выхода показывает его модель.
    /// </summary>
    private void RestoreSheets(List<IDynamicElementProperties> sheets)
    {
      List<InOutDescription> inOuts = description.InputDescriptions.Concat(description.OutputDescriptions).Where(item => !string.IsNullOrEmpty(item.ModuleName)).ToList();
      List<TreeNode> nodes = GetPinNodes().ToList();
      for (int i = 0; i < Math.Min(nodes.Count, sheets.Count); i++)
      {
        if (sheets[i] == null)
          continue;
        Pin pin = (Pin)pins[nodes[i]];
        sheets[i].OnDeserialized(pin);
        SetProperties(pin, sheets[i]);
        INodeContainer container = GetExport<IInputOutputModule>(inOuts[i].ModuleName).CreateNodeContainer(sheets[i].Model);
        if (container != null)
          ReplacePinNode((TreeNodeEx)nodes[i], (TreeNodeEx)container.GetTreeNode());
      }
    }

    private void ReplacePinNode(TreeNodeEx old, TreeNodeEx node)
    {
      node.Text = old.Text;
      node.ContextCommands.AddRange(old.ContextCommands);
      NTreeNodeCollection nodes = old.OwnerCollection;
      nodes.Insert(old.Index, node);
      nodes.Remove(old);
      pins[node] = pins[old];
      pins.Remove(old);
      foreach (IParameter parameter in outputElementTypes.Where(item => item.Value == old).Select(item => item.Key).ToList())
        outputElementTypes[parameter] = node;
      old.Dispose();
    }

    /// <summary>
    /// Узлы модулей прибора: узлы с моделью, кроме входов и выходов и узла параметров.
    /// </summary>
    private IEnumerable<TreeNodeEx> GetModuleNodes()
    {
      return deviceContainer == null ? Enumerable.Empty<TreeNodeEx>() : deviceContainer.GetTreeNode().Nodes.OfType<TreeNodeEx>()
        .Where(node => node.ParamsContainer?.GetModelInfo() != null && !pins.ContainsKey(node) && node != parametersRoot?.GetTreeNode());
    }

    /// <summary>
    /// Узлы входов и выходов этого прибора в порядке описания: в узле прибора или, у еще одного прибора, в узле его параметров.
    /// </summary>
    private IEnumerable<TreeNode> GetPinNodes()
    {
      NTreeNode parent = deviceContainer != null ? deviceContainer.GetTreeNode() : parametersRoot?.GetTreeNode();
      return parent == null ? Enumerable.Empty<TreeNode>() : parent.Nodes.Cast<TreeNode>().Where(pins.ContainsKey);
    }
  }
}
