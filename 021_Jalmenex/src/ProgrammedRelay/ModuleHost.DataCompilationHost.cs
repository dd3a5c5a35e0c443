using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommandProcessor;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ProgrammableRelay;
using ProgramRelayFbd.Messages.Commands;
using ProgramRelayFbd.Messages.Events;
using ProgramRelayFbd.Messages.Events.ProjectBuilding;
using TransportLevel.Converters;
using TransportLevel.Interfaces;

namespace Jalmenex.ProgrammedRelay
{
  /// <summary>
  /// Сборка проекта для дополнений: образ прибора режется на кадры, кадры с конфигурацией проекта (параметрами модулей
  /// дерева) уходят программатору.
  /// </summary>
  internal sealed partial class ModuleHost : IDataCompilationHost
  {
    /// <summary>
    /// Образ последней сборки.
    /// </summary>
    internal byte[] Image { get; private set; }

    /// <summary>
    /// The build runs on a thread-pool thread; the returned task completes when BuildProject
    /// returns, and any exception from it faults the task.
    /// </summary>
    public Task BuildProjectAsync(IProgrammingController programmingController, IMessageStreamOut streamOut)
    {
      return Task.Run(() => BuildProject(programmingController, streamOut));
    }

    /// <summary>
    /// Образ и кадры проекта — та же сборка, что у «Программировать»; программатор получает кадры и конфигурацию.
    /// </summary>
    private bool BuildProject(IProgrammingController programmingController, IMessageStreamOut streamOut)
    {
      // Image is set before the frames are written and sent, so it holds this build even when
      // programming fails afterwards.
      Image = Build(((Form1)tree.FindForm()).BuildNetworks());
      MemoryStream frames = new MemoryStream();
      WriteFrames(Image, frames);
      // WriteFrames leaves the stream at its end; the controller must read from the start.
      frames.Position = 0;
      // The models are collected here, before ProjectConfiguration is built from them, so the
      // configuration matches the tree at this moment.
      return programmingController.Programming(frames, new ProjectConfiguration(deviceModels()), streamOut);

      // Nodes whose model info is null add no parameters to the configuration.
      IEnumerable<IModelInfo> deviceModels() =>
        deviceContainer.GetTreeNode().Nodes.OfType<TreeNodeEx>().Select(node => node.ParamsContainer.GetModelInfo()).Where(model => model != null).ToList();
    }

    public void LoadProjectConfiguration(IDeviceCommunication deviceCommunication, IConfigurationLoader configurationLoader)
    {
      int progress = 0;
      // The progress count is not reported anywhere, and the load cannot be cancelled.
      configurationLoader.Load(ref progress, deviceCommunication, CancellationToken.None);
    }

    public ITypeValueConverter GetTypeValueConverter(Type type)
    {
      return Converters.GetValueConverterByType(type.Name);
    }

    public ushort GetLoaderDeviceVersion()
    {
      return description.LoaderDeviceVersion;
    }

    public ushort GetLoaderVersion()
    {
      return description.LoaderVersion;
    }

    /// <summary>
    /// Прошивка прибора из SourceData по идентификатору устройства прошивки; null, если ее нет.
    /// </summary>
    public Stream GetFirmware()
    {
      return sourceData.GetFileFirmware(description.LoaderDeviceVersion);
    }

    public string GetDeviceName()
    {
      return description.Name;
    }

    public string GetDevValue()
    {
      return description.Dev;
    }

    /// <summary>
    /// Описание прибора версию прошивки не называет.
    /// </summary>
    public string GetFirmwareVersion()
    {
      return null;
    }

    /// <summary>
    /// null — прибор не поддерживает смену ключа защиты; ключа у проекта нет.
    /// </summary>
    public bool? UseProgramProtection()
    {
      // CanSetKey true gives false (protection off); CanSetKey false gives null.
      return description.CanSetKey ? false : (bool?)null;
    }

    /// <summary>
    /// Конфигурация проекта: параметры прибора, которые дают модели модулей.
    /// </summary>
    private sealed class ProjectConfiguration : IConfigurationLoader, IDeviceParameterFactory
    {
      private readonly List<IParameter> parameters;

      public ProjectConfiguration(IEnumerable<IModelInfo> models)
      {
        // Passing this as the factory makes every parameter a DeviceParameter. The list is fixed
        // here, so parameters are written in model order.
        parameters = models.SelectMany(model => model.GetDeviceParameters(this)).ToList();
      }

      public IParameter Create(string name, Type type, int index = -1, string description = null, bool readOnly = false)
      {
        // The description argument is not kept.
        return new DeviceParameter(name, type, index, readOnly);
      }

      public void Load(ref int valueProgress, IDeviceCommunication deviceCommunication, CancellationToken cancellationToken)
      {
        foreach (IParameter parameter in parameters)
        {
          // Cancellation is checked before each write; parameters written before it stay written.
          cancellationToken.ThrowIfCancellationRequested();
          deviceCommunication.WriteParameter(parameter, "Параметр " + parameter.Name + " не записан");
          // Counts one per parameter, so a full load adds GetParametersCount() to the caller's
          // value.
          valueProgress++;
        }
      }

      /// <summary>
      /// Параметра защиты в этой конфигурации нет.
      /// </summary>
      public void LoadWithoutProtectionParameter(ref int valueProgress, IDeviceCommunication deviceCommunication, CancellationToken cancellationToken)
      {
        Load(ref valueProgress, deviceCommunication, cancellationToken);
      }

      public int GetParametersCount()
      {
        return parameters.Count;
      }

      /// <summary>
      /// Образ загружают программаторы: у проекта нет своего канала к прибору.
      /// </summary>
      public bool StoreToDevice(Stream framesStream, IDeviceCommunication deviceCommunication, IMessageStreamOut errorStreamOut)
      {
        throw new NotSupportedException();
      }
    }

    /// <summary>
    /// Параметр прибора; его хеш — хеш имени.
    /// </summary>
    private sealed class DeviceParameter : IParameter
    {
      private string value;

      public DeviceParameter(string name, Type type, int index = -1, bool readOnly = false)
      {
        Name = name;
        TypeParameter = type;
        Index = index;
        ReadOnly = readOnly;
      }

      public event EventHandler ValueChanged;

      public ushort HashCode
      {
        // 31-based string hash. "AB" gives 65 * 31 + 66 = 2081. Long names overflow int and wrap
        // in an unchecked context. The cast keeps the low 16 bits, so two names can share a
        // HashCode.
        get { return (ushort)Name.Aggregate(0, (hash, symbol) => hash * 31 + symbol); }
      }

      public string Name { get; }

      public string Value
      {
        get { return value; }
        set
        {
          this.value = value;
          // ValueChanged is raised on every set, even when the value does not change.
          ValueChanged?.Invoke(this, EventArgs.Empty);
        }
      }

      public string DefaultValue { get; set; }

      public Type TypeParameter { get; }

      public string Error
      {
        get { return null; }
      }

      public bool HasIndex
      {
        // The default index of -1 means the parameter has no index.
        get { return Index >= 0; }
      }

      public int Index { get; }

      public bool ReadOnly { get; }

      public bool WriteOnly { get; set; }
    }

    /// <summary>
    /// Логика проекта для дополнений: команда сборки проекта собирает его, а записи конфигурации и итог
    /// сборки публикуются событиями на шине событий.
    /// </summary>
    private sealed class LogicCommandProcessor : BaseCommandProcessor, IProgrammingController, IMessageStreamOut, IDeviceCommunication
    {
      private readonly ModuleHost host;

      public LogicCommandProcessor(ModuleHost host) : base(null)
      {
        this.host = host;
      }

      protected override CommandResult HandleCommand(Command command)
      {
        // Only BuildProjectCommand is handled; any other command raises UnhandledCommandException.
        if (!(command is BuildProjectCommand))
          throw new UnhandledCommandException(command);
        try
        {
          // The bool from BuildProject is ignored. The command succeeds unless an exception
          // escapes.
          host.BuildProject(this, this);
        }
        catch (Exception e)
        {
          // Subscribers get BuildProcessFailedEvent with the innermost message. The exception is
          // still rethrown to the caller.
          WriteMessage(e.GetBaseException().Message);
          throw;
        }
        return SuccessfulResult.Instance;
      }

      public bool Programming(Stream framesStream, IConfigurationLoader configurationLoader, IMessageStreamOut errorStreamOut)
      {
        // Every parameter event is published before BuildProcessCompletedEvent, so subscribers
        // have the configuration when the image arrives.
        host.LoadProjectConfiguration(this, configurationLoader);
        // The cast holds because BuildProject passes a MemoryStream. ToArray copies the whole
        // buffer whatever the stream position is.
        host.eventAggregator.Publish(new BuildProcessCompletedEvent(((MemoryStream)framesStream).ToArray()));
        return true;
      }

      public bool IsPrompt
      {
        get { return true; }
      }

      public void WriteMessage(string message)
      {
        host.eventAggregator.Publish(new BuildProcessFailedEvent(message));
      }

      public void WriteParameter(IParameter parameter, string failureMessage)
      {
        host.eventAggregator.Publish(new JalmenexParameterIsReadyToWriteEvent(parameter.HashCode, parameter.TypeParameter.Name, parameter.HasIndex, parameter.Index, parameter.Value, true, failureMessage));
      }

      public void CheckParameterValue(IParameter parameter, IEnumerable<string> values, string failureMessage)
      {
        host.eventAggregator.Publish(new JalmenexParameterIsReadyToCheckValueEvent(parameter.HashCode, parameter.TypeParameter.Name, parameter.HasIndex, parameter.Index, values, failureMessage));
      }

      #region Порт прибора: запись проекта идет событиями, а не через порт

      public void SendLoadCmd(bool isChecking = false)
      {
      }

      public void OpenPort()
      {
      }

      public bool Transmit(IEnumerable<byte> dataSend, out byte[] dataReceive, byte endByte)
      {
        throw new NotSupportedException();
      }

      public bool TryClosePort()
      {
        return true;
      }

      public void CheckLoaderDeviceVersions(ushort loaderDeviceVersion, ushort loaderVersion)
      {
      }

      public void ResetInputBuffer()
      {
      }

      #endregion
    }
  }
}
