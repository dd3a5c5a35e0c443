using Jalmenex.General;
using Jalmenex.ProgrammableRelay;
using System;

namespace Jalmenex.Compiling
{
  /// <summary> Построитель кода задержки ON</summary>
  public static class TonBuilder
  {
    /// <summary> Создает объект FunctionalBlockInstance и заполняет поля входными данными
    /// согласно навигатору IBuilderContract
    /// </summary>
    internal static Object Build(ProgramCode program, IBuilderContract ibc)
    {
      // Creates or reuses the instance, then sets PT before emitting.
      var funkblock = CreateAlternateBlock(program, false, ibc);
      // Seconds are converted to milliseconds, rounded half up. For example 0.0006 s gives
      // floor(0.6 + 0.5) = 1.
      funkblock.SetValue("PT", (UInt32)Math.Floor(Convert.ToSingle(ibc.GetValueToBuilder("Time", program)) * 1000f + 0.5));
      program.AddFunctionalBlockToCode(funkblock);
      return funkblock.InstanceId;
    }

    /// <summary> Создает и добавляет объект в список блоков функций</summary>
    /// <param name="program"></param>
    /// <param name="isShareData"> Отключить использования retain памяти</param>
    /// <param name="ibc"></param>
    /// <returns></returns>
    public static FunctionalBlockInstance CreateAlternateBlock(ProgramCode program, bool isShareData, IBuilderContract ibc)
    {
      FunctionalBlockInstance funkblock;
      // At most one instance exists per contract, so storage choices made the first time it is
      // created still apply on later calls.
      if (program.ListBlockInstance.TryGetValue(ibc, out funkblock) == false)
      {
        var fb = (FunctionalBlockTemplate)FunctionalBlocks.GetBlock(FB.TON).Clone();
        // Shared instances keep variable 0 in Dram. Otherwise it is placed in Retain2.
        fb.Variables[0].StorageType = isShareData ? StorageType.Dram : StorageType.Retain2;
        funkblock = program.Generator.CreateInstance(fb);        
        program.ListBlockInstance[ibc] = funkblock;        
      }
      return funkblock;
    }
  }
}
