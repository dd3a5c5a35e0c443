using Jalmenex.General;
using Jalmenex.ProgrammableRelay;
using System;

namespace Jalmenex.Compiling
{
  /// <summary> Построитель кода загрузки</summary>
  internal sealed class LoadBuilder
  {
    private LoadBuilder()
    {
    }

    /// <summary> Добавляет в код инструкцию загрузки переменной</summary>
    public static object Build(ProgramCode program, IBuilderContract ibc)
    {
      // Value must already be boxed as an Int32. Any other boxed type makes the cast throw.
      program.AddVariableBlockToCode((Int32)ibc.GetValueToBuilder("Value", program), FB.LOAD);
      return null;
    }
  }
}
