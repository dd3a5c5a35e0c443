using Jalmenex.ProgrammableRelay.LowLevelStructures;

namespace Jalmenex.ProgrammableRelay.Helper
{
  /// <summary>
  /// Заменяет struct DeviceModuleStructure.
  /// Содержит дополнительную информацию о модуле
  /// </summary>
  public sealed class DeviceModuleInfoFacade
  {
    /// <summary>
    /// Информация о модуле
    /// </summary>
    private readonly DeviceModuleStructure _moduleInfo;
    /// <summary>
    /// Параметры модуля 
    /// (могут отсутствовать)
    /// </summary>
    private readonly BaseModuleParameters _moduleParameters;
    /// <summary>
    /// Описание модуля
    /// </summary>
    private readonly DeviceDescription _moduleDescription;

    /// <summary>
    /// Описание модуля
    /// </summary>
    public DeviceDescription ModuleDescription
    {
      // Returned as stored; the constructor never checks arguments, so this may be null if null
      // was passed.
      get { return _moduleDescription; }
    }

    /// <summary>
    /// Параметры модуля 
    /// (могут отсутствовать)
    /// </summary>
    public BaseModuleParameters ModuleParameters
    {
      // May be null, since the constructor stores whatever was passed and some modules carry no
      // parameters.
      get { return _moduleParameters; }
    }

    /// <summary>
    /// Информация о модуле
    /// </summary>
    public DeviceModuleStructure ModuleInfo
    {
      // Returned by value if the structure is a struct, so changes to the result do not reach the
      // stored copy.
      get { return _moduleInfo; }
    }

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="moduleInfo">Информация о модуле.</param>
    /// <param name="moduleDescription">Описание модуля</param>
    /// <param name="moduleParameters">Параметры модуля</param>
    public DeviceModuleInfoFacade(DeviceModuleStructure moduleInfo, DeviceDescription moduleDescription, BaseModuleParameters moduleParameters)
    {
      // All three values are kept as given and cannot be swapped later, so one instance always
      // describes a single module.
      _moduleInfo = moduleInfo;
      _moduleDescription = moduleDescription;
      _moduleParameters = moduleParameters;
    }
  }
}
