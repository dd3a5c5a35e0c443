using Jalmenex.General;
using Jalmenex.ProgrammableRelay;
using System;
using System.Collections.Generic;
namespace Jalmenex.Compiling
{
  /// <summary>
  /// Построитель кода мерцания
  /// </summary>
  public static class BlinkBuilder
  {
    /// <summary>
    /// Создает объект FunctionalBlockInstance и заполняет поля входными данными
    /// согласно навигатору IBuilderContract
    /// </summary>
    internal static Object Build(ProgramCode program, IBuilderContract ibc)
    {
      // Creates or reuses the instance before emitting it. The values set below go onto that
      // shared instance.
      var funkblock = CreateAlternateBlock(program, false, ibc);
      // Seconds are turned into whole milliseconds, rounded half up. For example 0.25 s gives
      // floor(250 + 0.5) = 250 and 1.0004 s gives 1000.
      funkblock.SetValue("TimeHigh", (UInt32)Math.Floor(Convert.ToSingle(ibc.GetValueToBuilder("TimeOn", program)) * 1000f + 0.5f));
      funkblock.SetValue("TimeLow", (UInt32)Math.Floor(Convert.ToSingle(ibc.GetValueToBuilder("TimeOff", program)) * 1000f + 0.5f));
      program.AddFunctionalBlockToCode(funkblock);
      return funkblock.InstanceId;
    }

    /// <summary>
    /// Создает и добавляет объект в список блоков функций
    /// </summary>
    /// <param name="program"></param>
    /// <param name="isShareData"> Отключить использования retain памяти</param>
    /// <param name="ibc"></param>
    /// <returns></returns>
    public static FunctionalBlockInstance CreateAlternateBlock(ProgramCode program, bool isShareData, IBuilderContract ibc)
    {
      FunctionalBlockInstance funkblock;
      // There is at most one instance per contract. If a ReadFb or StoreFb has already created it,
      // that instance is reused and its storage types stay as they were first set.
      if (program.ListBlockInstance.TryGetValue(ibc, out funkblock) == false)
      {
        // Memory placement comes from the contract. The list needs at least two entries.
        var storages = (IList<StorageType>)ibc.GetValueToBuilder("Storages", program);
        // The template is cloned so that changing storage types does not alter the shared block
        // definition.
        var fb = (FunctionalBlockTemplate)FunctionalBlocks.GetBlock(FB.BLINK).Clone();
        fb.Variables[0].StorageType = storages[0];
        fb.Variables[1].StorageType = storages[1];
        funkblock = program.Generator.CreateInstance(fb);
        program.ListBlockInstance[ibc] = funkblock;
      }
      return funkblock;
    }
  }
}
