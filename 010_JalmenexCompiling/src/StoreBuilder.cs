using Jalmenex.General;
using Jalmenex.ProgrammableRelay;
using System;

namespace Jalmenex.Compiling
{
  /// <summary> Построитель кода выгрузки</summary>
  internal static class StoreBuilder
  {
    /// <summary> Добавляет в код инструкцию выгрузки в переменную</summary>
    public static object Build(ProgramCode program, IBuilderContract ibc)
    {      
      // Value must already be boxed as an Int32, or the cast throws.
      program.AddVariableBlockToCode((Int32)ibc.GetValueToBuilder("Value", program), FB.STORE);
      return null;
    }
  }
}
