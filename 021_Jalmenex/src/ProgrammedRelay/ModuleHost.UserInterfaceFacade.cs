using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Jalmenex.Compiling;
using Jalmenex.General;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.BoundaryObjects;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.ContainersVer2;
using Jalmenex.ProgrammableRelay.Events;
using Jalmenex.ProgrammableRelay.Factories;
using Jalmenex.ProgrammableRelay.Helper;
using Jalmenex.ProgrammableRelay.Interfaces;
using Jalmenex.ProgrammableRelay.LowLevelStructures;
using Jalmenex.ProgrammableRelay.LowLevelStructures.MasterModbusStructures;
using Jalmenex.ProgrammableRelay.Series200;
using IModbusDeviceInfo = Jalmenex.ProgrammableRelay.LowLevelStructures.MasterModbusStructures.IModbusDeviceInfo;

namespace Jalmenex.ProgrammedRelay
{
  /// <summary>
  /// Сборка проекта — одна для «Программировать» и для команды сборки проекта: генератор семейства прибора рабочего места,
  /// в нем программа элементов сборки (010), экраны модуля визуализации и логические цепи; что держит дерево прибора
  /// (приборы интерфейса-мастера, модули расширения), генератор берет у рабочего места как у фасада пользовательского интерфейса.
  /// </summary>
  internal sealed partial class ModuleHost : IUserInterfaceFacade
  {
    /// <summary>
    /// Образ проекта для прибора рабочего места.
    /// </summary>
    internal byte[] Build(List<Network> networks)
    {
      // Нехватку памяти генератор сообщает событием: в сборке это ошибка.
      using (DomainEvents.RegisterHandler<OutOfMemoryEvent>(e => throw new GeneratorException(e.Message)))
        return BuildImage(networks);
    }

    private byte[] BuildImage(List<Network> networks)
    {
      // Генератор меняет описание (адрес часов): каждая сборка — на своей копии.
      Generator generator = CreateGenerator(description.DeepClone());
      generator.Initialize();
      // Первая программа — та, где живут переменные проекта: в нее 010 компилирует элементы сборки программы (своих у нее нет).
      ProgramCode program = generator.CreateProgram();
      BuildCompiler compiler = new BuildCompiler(null);
      new ProgramLinker(compiler, compiler).CompileProgram(new ProgramItem(program, new List<IBuildingElement>(), deviceUniqueId), CancellationToken.None);
      GeneratorSeries200 series200 = generator as GeneratorSeries200;
      if (series200 != null)
      {
        BuilderFacade facade = new BuilderFacade(program, series200, this);
        // Перечисление разбирает переменные приборов мастера.
        facade.GetMasterModbusCollection().ToList();
        if (Visualization != null)
        {
          CheckVariableReferences();
          series200.SetVisualRoot(Visualization.Compiling(facade));
        }
      }
      // Дисплей ContainersVer2 собирает 002 до генератора: связанные им переменные входят в программу, его файлы — в образ.
      DisplayFiles display = CompileContainersVer2Display(generator as ContainersGeneratorVer2, program);
      MemoryStream image = new MemoryStream();
      new Compiler(generator).Compile(networks, image);
      display?.WriteTo(image);
      return image.ToArray();
    }

    /// <summary>
    /// Кадры загрузчика: образ целыми 8-байтными блоками.
    /// </summary>
    internal void WriteFrames(byte[] image, Stream stream)
    {
      byte[] padded = new byte[(image.Length + 7) / 8 * 8];
      Array.Copy(image, padded, image.Length);
      new Frames().MakeFrames(description, padded, image.Length, new BinaryWriter(stream));
    }

    /// <summary>
    /// Генератор семейства прибора, как его конструкторы просят.
    /// </summary>
    private Generator CreateGenerator(DeviceDescription description)
    {
      if (description.DeviceFamily is Series200System)
        return new GeneratorSeries200(new ContainerSystemGeneratorComponentsFactory(description), this,
          GetModuleDescriptions().Where(module => deviceModules.Keys.Select(GetHardwareDev).Contains(module.Dev)).ToList(), new ManagerRam(description));
      // Модули расширения рабочее место добавляет только прибору серии 200.
      if (description.DeviceFamily is ContainersVer2System)
        return new ContainersGeneratorVer2(new ContainerSystemGeneratorComponentsFactory(description, new Jalmenex.ProgrammableRelay.ContainersVer2.VariableFactory()),
          new Jalmenex.ProgrammableRelay.ContainersVer2.DynamicMemoryManager(description), GeneratorFacade, Enumerable.Empty<(DeviceDescription, Jalmenex.ProgrammableRelay.Interfaces.IDeviceModuleInfo)>(), this);
      return new GeneratorDefault(new DefaultGeneratorParametersFactory(description), GeneratorFacade,
        new Jalmenex.ProgrammableRelay.Series200.DetermineVariableStorageByReferences(), new InstanceMapBuilder());
    }

    /// <summary>
    /// Ссылки на переменные, которые модуль визуализации считает нарушенными, — ошибка сборки.
    /// </summary>
    private void CheckVariableReferences()
    {
      IEnumerable<BaseReferenceToVariableDescriptor> broken = Visualization.CheckVariableReferences(variables.Values.SelectMany(variable => variable.GetReferences()).ToList(), CancellationToken.None).Result;
      if (broken != null && broken.Any())
        throw new InvalidOperationException("Нарушены ссылки на переменные:" + string.Concat(broken.Select(reference => Environment.NewLine + reference.GetPath())));
    }

    /// <summary>
    /// Код прибора модуля расширения: тот, что в описании прибора у модуля, из которого создана модель.
    /// </summary>
    private string GetHardwareDev(IModelInfo model)
    {
      IModule module = extensionModules.First(item => ((IModelFactory)item).CreateModel(new DeviceInfo(0)).GetType() == model.GetType());
      return ((Series200System)description.DeviceFamily).DeviceModules.Select(item => item.HardwareDev).First(dev => ((IEquatable<int>)module).Equals(int.Parse(dev)));
    }

    #region IUserInterfaceFacade

    public IGeneratorFacade GeneratorFacade
    {
      get { return new GeneratorFacade(description); }
    }

    /// <summary>
    /// Интерфейсы в режиме мастера Modbus: их приборы по номеру слота.
    /// </summary>
    public IEnumerable<MasterModbusInfo> GetMasterModbusInfos(CompositeGenerator generator)
    {
      return interfaceModels.OfType<IRs485InterfaceInfo>().Where(item => item.Mode == Rs485Mode.MasterModbus).Cast<IModbusProtocolInterfaceInfo>()
        .Select(item => new MasterModbusInfo(item.GetDeviceInfos().OfType<IModbusDeviceInfo>(), this, GeneratorFacade, generator, new CreateModbusRequestService()) { SlotNumber = item.SlotNumber })
        .ToList();
    }

    /// <summary>
    /// Модули расширения проекта по слотам, каждый со своим описанием.
    /// </summary>
    public IEnumerable<ExtensionModuleInfo> GetDeviceModuleInfos(DeviceDescription deviceDescription, IEnumerable<DeviceDescription> moduleDescriptions, CompositeGenerator compositeGenerator)
    {
      return deviceModules.OrderBy(pair => pair.Value).Select(pair => new ExtensionModule(GetHardwareDev(pair.Key), pair.Value))
        .Select(module => new ExtensionModuleInfo(new DeviceModuleStructure(module, GeneratorFacade, Encoding.GetEncoding(deviceDescription.CodePage), compositeGenerator),
          moduleDescriptions.First(item => item.Dev == module.HardwareDev), new ModuleParameters(GeneratorFacade)))
        .ToList();
    }

    /// <summary>
    /// Начальное значение блока CRC контроллера STM32, который CheckSumCrc32 считает программно.
    /// </summary>
    public uint GetCrcInitialiValue()
    {
      return 0xFFFFFFFF;
    }

    public int GetVisualizationAllocatedSize(ICollection<byte> visualizationData, ICollection<byte> constantData)
    {
      return ((Jalmenex.Visualization.VisualizationAdapter)Visualization).GetAllocatedSize(visualizationData, constantData);
    }

    #endregion

    /// <summary>
    /// Модуль расширения в слоте: ни переменной состояния, ни своих параметров в образе у модулей 001 нет.
    /// </summary>
    private sealed class ExtensionModule : IDeviceModuleModel
    {
      public ExtensionModule(string hardwareDev, uint slotNumber)
      {
        HardwareDev = hardwareDev;
        SlotNumber = slotNumber;
      }

      public string HardwareDev { get; }

      public IVariableDescriptor StatusVariableDescriptor
      {
        get { return null; }
      }

      public uint SlotNumber { get; }

      public Jalmenex.General.Interfaces.IRealVariable GetStatusRealVariable(ISeries200BuilderFacade builderFacade)
      {
        return null;
      }
    }

    private sealed class ModuleParameters : BaseModuleParameters
    {
      public ModuleParameters(IGeneratorFacade generatorFacade) : base(generatorFacade)
      {
      }
    }
  }
}
