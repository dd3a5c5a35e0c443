using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.ProgrammedRelay
{
  /// <summary>
  /// Переменные программы для сборки: описатели по идентификатору и их переменные в памяти прибора.
  /// </summary>
  internal sealed partial class ModuleHost : IVariableSource
  {
    public BaseVariable GetVariable(Guid idVariable, ProgramCode program)
    {
      return (BaseVariable)GetVariableDescriptor(idVariable)?.GetVariable(program);
    }

    public bool IsUsed(Guid variableId)
    {
      return GetVariableDescriptor(variableId)?.IsUsedInProject == true;
    }

    /// <summary>
    /// Массивов среди переменных программы нет.
    /// </summary>
    public IEnumerable<IVariableDescriptor> GetArrayElements(Guid arrayVariableId)
    {
      return Enumerable.Empty<IVariableDescriptor>();
    }
  }
}
