using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Jalmenex.DeviceContainersVer2;
using Jalmenex.DeviceContainersVer2.Entities;
using Jalmenex.DeviceContainersVer2.ValueObjects;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.BoundaryObjects;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.ContainersVer2;
using Nevron.UI.WinForm.Controls;

namespace Jalmenex.ProgrammedRelay
{
  /// <summary>
  /// Прибор семейства ContainersVer2: страницы параметров, Ethernet и пароля (модули "ContainerParametersView" и "EthernetView").
  /// Изменения параметров хранятся по имени контейнера; прибора на связи нет.
  /// </summary>
  internal sealed partial class ModuleHost : IParametersContainerModuleHost
  {
    /// <summary>
    /// Сохраненные изменения контейнеров прибора по имени контейнера.
    /// </summary>
    private readonly Dictionary<string, IModelInfo> storeModels = new Dictionary<string, IModelInfo>(StringComparer.InvariantCultureIgnoreCase);

    /// <summary>
    /// Рабочее место еще одного прибора программы (цели SourceData): дерево и панель те же, описание и модули свои.
    /// </summary>
    private ModuleHost(ModuleHost owner, DeviceDescription description)
    {
      this.tree = owner.tree;
      this.viewPanel = owner.viewPanel;
      this.toolStrip = owner.toolStrip;
      this.pins = owner.pins;
      this.description = description;
      this.variables = owner.variables;
      this.links = owner.links;
      Compose();
      owner.devices.Add(this);
    }

    /// <summary>
    /// Узел прибора семейства ContainersVer2 с его каталогами параметров, страницей пароля и, если прибор описывает Ethernet, страницей Ethernet.
    /// </summary>
    private void AddContainersVer2Device(NTreeNodeCollection nodes)
    {
      ContainersVer2System family = description.DeviceFamily as ContainersVer2System;
      if (family == null || string.IsNullOrEmpty(family.ContainerParametersModuleName))
        return;
      IModule module = GetExport<IModule>(family.ContainerParametersModuleName);
      module.Initialize(this);
      IModelInfo model = ((IModelFactory)module).CreateModel(new DeviceInstanceInfo(0, deviceUniqueId));
      INodeContainer root = parametersRoot = module.CreateNodeContainer(model);
      AddNode(nodes, root);
      AddChildren(root, model.GetModelChildren());
      if (family.DeviceInterfaces != null && family.DeviceInterfaces.OfType<EthernetInterfaceDescription>().Any())
        AddChildren(root, new[] { ((IModelFactory)GetExport<IModule>("EthernetView")).CreateModel(new DeviceInstanceInfo(0, deviceUniqueId)) });
      // Входы и выходы еще одного прибора программы (своего узла прибора у него нет) — в узле его параметров.
      if (deviceContainer == null)
        AddPins(root.GetTreeNode().Nodes);
      root.GetTreeNode().Expand();
    }

    /// <summary>
    /// Узлы дочерних моделей; скрытая модель узла не создает.
    /// </summary>
    private void AddChildren(INodeContainer parent, IEnumerable<IModelInfo> children)
    {
      foreach (IModelInfo child in children)
      {
        INodeContainer container = child.CreateNodeContainer(this);
        if (container == null)
          continue;
        AddNode(parent.GetTreeNode().Nodes, container);
        AddChildren(container, child.GetModelChildren());
      }
    }

    /// <summary>
    /// Правки страниц приборов переходят в их хранимые модели: сначала узел прибора, затем его страницы.
    /// </summary>
    internal void Commit()
    {
      Commit(tree.Nodes);
    }

    private static void Commit(NTreeNodeCollection nodes)
    {
      foreach (TreeNodeEx node in nodes.OfType<TreeNodeEx>())
      {
        (node.ParamsContainer as ICommitUserChanges)?.Commit();
        Commit(node.Nodes);
      }
    }

    /// <summary>
    /// Файл прибора в его каталоге BaseDirectory.
    /// </summary>
    private string GetDeviceFileName(string fileName)
    {
      return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ((ContainersVer2System)description.DeviceFamily).BaseDirectory ?? string.Empty, fileName);
    }

    #region IParametersContainerModuleHost

    public IEnumerable<string> GetSupportedContainerDescriptorFileNames(Guid deviceInstanceId, int containerId = -1)
    {
      // Контейнер логики (TypeContainer) создает генератор: файла описания у него нет.
      return description.DeviceFamily.ContainerDescriptions.Where(item => item.DetailDescriptorFileName != null && (containerId == -1 || item.Id == containerId))
        .Select(item => GetDeviceFileName(item.DetailDescriptorFileName)).ToList();
    }

    public string GetLinkFileName()
    {
      return GetDeviceFileName(((ContainersVer2System)description.DeviceFamily).LinkFileName);
    }

    public void SaveContainerStoreModels(IEnumerable<IModelInfo> storeModels, Guid deviceInstanceUId)
    {
      foreach (IModelInfo model in storeModels)
        this.storeModels[((IContainerModel)model).ContainerName] = model;
    }

    public IEnumerable<IModelInfo> LoadStoreModels(Guid deviceInstanceUId)
    {
      return storeModels.Values.ToList();
    }

    /// <summary>
    /// Переменные программы, которые могут принять значение параметра: вещественные для FLOAT, целые для прочих типов;
    /// первой в списке — пустая переменная (связь снимается). Отмена выбора — OperationCanceledException.
    /// </summary>
    public IVariableDescriptor SelectVariableForOutputParameter(string parameterType, string typeSize, IVariableDescriptor currentVariable)
    {
      VariableType[] types = string.Equals(parameterType, "FLOAT", StringComparison.OrdinalIgnoreCase) ? new[] { VariableType.Float }
        : new[] { VariableType.Byte, VariableType.UInt, VariableType.Long, VariableType.UInt32 };
      return ShowVariables(new[] { EmptyVariableDescriptor }.Concat(GetVariables(types)), currentVariable) ?? throw new OperationCanceledException();
    }

    public IVariableDescriptor SelectVariableForInputParameter(string parameterType, string typeSize, IVariableDescriptor currentVariable)
    {
      return SelectVariableForOutputParameter(parameterType, typeSize, currentVariable);
    }

    /// <summary>
    /// Связь параметра прибора с переменной программы; имя, путь и границы параметра показывает его страница.
    /// </summary>
    public void AddReadingReferenceToVariable(Guid variableDescriptorUniqueId, string containerName, string pathFromCatalogNames, int parameterUniqueId,
      string parameterDisplayName, string minimumValue, string maximumValue, string parameterType, int parameterTypeSize, Guid deviceInstanceUId)
    {
      links[Tuple.Create(deviceInstanceUId, parameterUniqueId)] = variables[variableDescriptorUniqueId];
    }

    public void AddWritingReferenceToVariable(Guid variableDescriptorUniqueId, string containerName, string pathFromCatalogNames, int parameterUniqueId,
      string parameterDisplayName, string parameterType, int parameterTypeSize, Guid deviceInstanceUId)
    {
      links[Tuple.Create(deviceInstanceUId, parameterUniqueId)] = variables[variableDescriptorUniqueId];
    }

    public void RemoveVariableReference(Guid variableDescriptorUniqueId, int parameterUniqueId)
    {
      RemoveLinks(link => link.Key.Item2 == parameterUniqueId && link.Value.UniqueId == variableDescriptorUniqueId);
    }

    /// <summary>
    /// Имени параметра связь не хранит.
    /// </summary>
    public void ChangeLinkedParameterName(string parameterName, Guid variableUniqueId, int parameterUniqueId)
    {
    }

    public IVariableDescriptor GetLinkedVariableByParameterId(Guid deviceInstanceUId, int parameterId)
    {
      IVariableDescriptor variable;
      return links.TryGetValue(Tuple.Create(deviceInstanceUId, parameterId), out variable) ? variable : null;
    }

    /// <summary>
    /// Номер прибора в программе не меняется: регистры начинаются с заданного в контейнере.
    /// </summary>
    public int CalculateStartModbusRegister(AutoParamData autoParamData, Guid deviceInstanceUId)
    {
      return autoParamData.StartModbusRegister;
    }

    /// <summary>
    /// У рабочего места один экземпляр прибора.
    /// </summary>
    public DeviceDescription GetDeviceDescription(Guid deviceInstanceUId)
    {
      return description;
    }

    public IEnumerable<IModelInfo> CreateStoreModels(IEnumerable<DescriptionNodeValueData> differences, string containerName,
      IEnumerable<string> originallyModifiedContainerNames, Guid deviceInstanceUId)
    {
      return new[] { new DescriptionItemStoredModel(containerName, differences.Select(item => new DescriptionNodeValue(item.ParameterId, item.PropertyName, item.Value))) };
    }

    /// <summary>
    /// Измененное значение параметра изменяет проект.
    /// </summary>
    public ExternalInterfaces.ValidationResult Update(object value, int parameterId, Guid deviceInstanceUId)
    {
      Form1 form = tree.FindForm() as Form1;
      if (form != null)
        form.IsModified = true;
      return ExternalInterfaces.ValidationResult.SuccessResult;
    }

    /// <summary>
    /// Прибор с параметрами по Modbus к программе не подключен.
    /// </summary>
    public Task<ModbusParameterResponce> ReadParameters(ModbusParameterRequest request)
    {
      throw new DeviceOfflineException();
    }

    public Task<Responce> WriteParameters(WritingModbusParameterRequest request)
    {
      throw new DeviceOfflineException();
    }

    public Task<Responce> ApplyEthernetSettings(ApplyEthernetSettingsRequest command)
    {
      throw new DeviceOfflineException();
    }

    #endregion

    #region IPasswordConteinerHost

    public Task<bool> IsNotPasswordProtected(CancellationToken token)
    {
      throw new DeviceOfflineException();
    }

    public Task SetNewPassword(string newPassword, CancellationToken token = default)
    {
      throw new DeviceOfflineException();
    }

    public Task ChangePassword(string oldPassword, string newPassword, CancellationToken token = default)
    {
      throw new DeviceOfflineException();
    }

    public Task ResetPassword(string password, CancellationToken token = default)
    {
      throw new DeviceOfflineException();
    }

    #endregion
  }
}
