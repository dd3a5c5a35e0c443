/*
 * Emits a read of one variable of another block's instance. It gets that instance with isShareData
 * false, appends the constant 1, records it on the compile stack and pops it again, then adds an
 * interceptor carrying the variable index, the instance and this element's code.
 */
using Jalmenex.General;
using Jalmenex.ProgrammableRelay;
using System;

namespace Jalmenex.Compiling
{
  /// <summary> Построитель кода копирование FB в память</summary>
  public static class ReadFbBuilder
  {
    /// <summary> Добавляет в код инструкцию чтения переменной функционального блока</summary>
    internal static object Build(ProgramCode program, IBuilderContract ibc)
    {
      var builderContract = (IBuilderContract)ibc.GetValueToBuilder("ValueType", program);
      var instancefb = BuilderFactory.FactoryAlternative[builderContract.IdFB](program, false, builderContract);      
      var data = BitConverter.GetBytes((UInt32)1);
      program.AddConstantBlockToCode(data);
      program.PushStackValue(data);
      program.PopStackCell();
      program.AddInterceptorBlockToCode((Int32)ibc.GetValueToBuilder("Value", program), instancefb, (FB)ibc.IdFB);
      return instancefb;
    }
  }
}
