using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.BoundaryObjects;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.General;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.Series200;

namespace Jalmenex.ProgrammedRelay
{
  /// <summary>
  /// Интерфейсы прибора (RS-485): модули из фабрик, которые называет описание, их приборы и переменные.
  /// </summary>
  internal sealed partial class ModuleHost : IModuleInterfaceHost, IVariableCollectionController, ISelectVariableDescriptor
  {
    private readonly List<IModelInfo> interfaceModels = new List<IModelInfo>();

    /// <summary>
    /// Настройки интерфейса по умолчанию («Сделать по умолчанию»).
    /// </summary>
    private object interfaceDefaultSettings;

    /// <summary>
    /// Узел каждого интерфейса, который описание прибора добавляет по умолчанию: модуль из фабрики BaseInterfaceDescription.ClassName.
    /// </summary>
    private void AddInterfaces()
    {
      IEnumerable<BaseInterfaceDescription> interfaces = description.DeviceFamily is Series200System series200 ? series200.DeviceInterfaces
        : (description.DeviceFamily as DefaultSystem)?.DeviceInterfaces ?? new List<BaseInterfaceDescription>();
      foreach (BaseInterfaceDescription item in interfaces.Where(item => item.ShouldAddByDefault))
      {
        IInterfaceModule module = ((IInterfaceModuleFactory)CreateInstance(item.ClassName)).CreateInterfaceModule(item, this);
        module.Initialize(this);
        int slot = item.HasFixedSlotNumber ? item.FixedSlotNumber : (int)GetFreeSlotNumber();
        AddNode(module.CreateNodeContainer(((IModelFactory)module).CreateModel(new DeviceInfo(slot))));
      }
    }

    #region IModuleInterfaceHost

    /// <summary>
    /// От номера слота интерфейса здесь ничего не зависит.
    /// </summary>
    public void OnSlotNumberSwaped(INodeContainer sender, int oldNumber, int newNumber)
    {
    }

    /// <summary>
    /// Описание интерфейса не ограничивает функции Modbus: доступны все.
    /// </summary>
    public NetworkVariableFunctionManager GetVariableFunctionManager()
    {
      return new NetworkVariableFunctionManager(Enum.GetValues(typeof(Rs485ReadFunction)).Cast<Rs485ReadFunction>(),
        Enum.GetValues(typeof(Rs485WriteFunction)).Cast<Rs485WriteFunction>());
    }

    public object GetInterfaceDefaultSettings()
    {
      return interfaceDefaultSettings;
    }

    public void SetInterfaceDefaultSettings(object data)
    {
      interfaceDefaultSettings = data;
    }

    public IVariableCollectionController GetVariableCollectionController()
    {
      return this;
    }

    public IVariableDescriptor SelectVariableDescriptor(IEnumerable<VariableType> variableTypes, IVariableDescriptor variableDescriptor = null)
    {
      return ShowVariables(GetVariables(variableTypes), variableDescriptor);
    }

    /// <summary>
    /// Интерфейс занимает тот же свободный слот, что и модуль расширения.
    /// </summary>
    Result<uint> IModuleInterfaceHost.GetFreeSlotNumber()
    {
      return Result<uint>.Success(GetFreeSlotNumber());
    }

    public string GetInitialNetDeviceLocalDirectory()
    {
      return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
    }

    /// <summary>
    /// Шаблоны обеих версий читаются как есть: преобразовывать нечего.
    /// </summary>
    public Task<IEnumerable<string>> RunDeviceTemplateConverter(IEnumerable<string> fileNames)
    {
      return Task.FromResult(fileNames);
    }

    /// <summary>
    /// Первый регистр областей, не занятый переменными прибора.
    /// </summary>
    public bool GetFreeModbusAddress(IRs485DeviceInfo device, VariableType variableType, IEnumerable<StorageDescription> storages, out uint register, out uint bit)
    {
      HashSet<long> used = new HashSet<long>(device.GetDeviceVariables()
        .SelectMany(variable => Enumerable.Range(0, Math.Max(1, variable.GetRegisterCount())).Select(offset => variable.Register + offset)));
      bit = 0;
      foreach (StorageDescription storage in storages)
      {
        int start, count;
        if (!storage.GetRegisterRange(out start, out count))
          continue;
        for (long candidate = start; candidate < (long)start + count; candidate++)
          if (!used.Contains(candidate))
          {
            register = (uint)candidate;
            return true;
          }
      }
      register = 0;
      return false;
    }

    #endregion

    #region IVariableCollectionController

    /// <summary>
    /// Переменную, которую держит ссылка с действием PreventDeletion (элемент экрана), не удаляет: ответ называет, где она используется.
    /// </summary>
    public Result<bool> RemoveVariable(IRs485VariableInfo variableModel)
    {
      IVariableDescriptor removed;
      string usedBy = UsedBy(variableModel);
      if (usedBy != null)
        return Result<bool>.Failure(usedBy);
      if (variables.TryGetValue(variableModel.VariableId, out removed))
      {
        foreach (ScreenReference reference in removed.GetReferences().OfType<ScreenReference>())
          reference.ClearReference();
      }
      variableModel.DeviceModelInfo.RemoveVariableModel(variableModel);
      variables.Remove(variableModel.VariableId);
      RemoveLinks(link => link.Value.UniqueId == variableModel.VariableId);
      return Result<bool>.Success(true);
    }

    private string UsedBy(IRs485VariableInfo variableModel)
    {
      IVariableDescriptor variable;
      List<string> holders = variables.TryGetValue(variableModel.VariableId, out variable)
        ? variable.GetReferences().Where(reference => (reference.ReferenceAction & ReferenceAction.PreventDeletion) != 0).Select(reference => reference.GetPath()).ToList()
        : new List<string>();
      return holders.Any() ? "Переменная " + variable.NameVariable + " используется: " + string.Join("; ", holders) : null;
    }

    /// <summary>
    /// Переменная попадает в свой прибор, ее описатель с новым идентификатором — в переменные программы.
    /// </summary>
    public IVariableDescriptor AddVariableDescriptorFromModel(IModbusDevice deviceInfo, IModbusDeviceVariable variableModel)
    {
      deviceInfo.AddVariableModel(variableModel);
      variableModel.VariableId = Guid.NewGuid();
      return variables[variableModel.VariableId] = new NetworkVariable(variableModel, deviceInfo, deviceUniqueId);
    }

    /// <summary>
    /// Прибор сети становится дочерней моделью своего интерфейса.
    /// </summary>
    public void AddDeviceInfo(IModelInfo deviceModel)
    {
      IList<IModelInfo> devices = deviceModel.ParentModelInfo.GetModelChildren();
      if (!devices.Contains(deviceModel))
        devices.Add(deviceModel);
    }

    /// <summary>
    /// Прибор уходит вместе со своими переменными; если элемент экрана держит одну из них, не уходит ничего (013 показывает сообщение).
    /// </summary>
    public void RemoveDeviceInfo(IRs485DeviceInfo deviceInfo)
    {
      List<IRs485VariableInfo> deviceVariables = deviceInfo.GetDeviceVariables().OfType<IRs485VariableInfo>().ToList();
      string usedBy = deviceVariables.Select(UsedBy).FirstOrDefault(text => text != null);
      if (usedBy != null)
        throw new InvalidOperationException(usedBy);
      foreach (IRs485VariableInfo variable in deviceVariables)
        RemoveVariable(variable);
      ((IModelInfo)deviceInfo).ParentModelInfo.GetModelChildren().Remove((IModelInfo)deviceInfo);
    }

    public void AddInterfaceInfo(IModelInfo interfaceModel)
    {
      if (!interfaceModels.Contains(interfaceModel))
        interfaceModels.Add(interfaceModel);
    }

    public void RemoveInterfaceInfo(IModelInfo interfaceModel)
    {
      interfaceModels.Remove(interfaceModel);
    }

    /// <summary>
    /// Переменные сети нигде больше в программе не используются.
    /// </summary>
    public bool CanChangeTypeVariable(Guid variableId, VariableType newType)
    {
      return true;
    }

    public IEnumerable<IModelInfo> GetDeviceSettingModels()
    {
      return interfaceModels.SelectMany(item => item.GetModelChildren()).ToList();
    }

    #endregion
  }
}
