using Jalmenex.ExternalInterfaces.Interfaces;

namespace Jalmenex.ProgrammedRelay
{
  /// <summary>
  /// Изменение экранов (модуль визуализации ContainersVer2) отмечает проект измененным: SetModifiedProject рабочего места.
  /// </summary>
  internal sealed partial class ModuleHost : IProjectModifier
  {
  }
}
