using Jalmenex.General;
using Jalmenex.ProgrammableRelay;
using System;

namespace Jalmenex.Compiling
{
  /// <summary> Построитель кода сохранения</summary>
  public static class RSaveBuilder
  {
    /// <summary> Добавляет в код инструкцию сохранения переменной</summary>
    public static object Build(ProgramCode program, IBuilderContract ibc)
    {
      // Value must already be boxed as an Int32, or the cast throws.
      program.AddVariableBlockToCode((Int32)ibc.GetValueToBuilder("Value", program), FB.RSAVE);
      return null;
    }
  }
}
