using Jalmenex.General;
using Jalmenex.ProgrammableRelay;
using System;

namespace Jalmenex.Compiling
{
  /// <summary>Построитель кода счетчика CTN</summary>
  internal sealed class CtnBuilder
  {
    /// <summary>
    /// Создает объект FunctionalBlockInstance и заполняет поля входными данными
    /// согласно навигатору IBuilderContract
    /// </summary>
    public static Object Build(ProgramCode program, IBuilderContract ibc)
    {
      // Creates or reuses the instance, then sets the RV value on it before emitting.
      var funkblock = CreateAlternateBlock(program, false, ibc);
      funkblock.SetValue("RV", ibc.GetValueToBuilder("Value", program));
      program.AddFunctionalBlockToCode(funkblock);
      return funkblock;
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
      if (program.ListBlockInstance.TryGetValue(ibc, out funkblock) == false)
      {
        // Retain is used only if it is requested and the device actually has retain storage.
        // Otherwise the variables fall back to Dram.
        StorageType type = (bool)ibc.GetValueToBuilder("IsUseRetain", program) && DeviceDescription.ExistTypeStorage(program.Generator.DeviceDescription, StorageType.Retain)
          ? StorageType.Retain : StorageType.Dram;

        var fb = (FunctionalBlockTemplate)FunctionalBlocks.GetBlock(FB.CTN).Clone();
        var variable = fb.Variables;
        variable[0].StorageType = type;
        variable[1].StorageType = type;
        variable[2].StorageType = type;
        // Variable 3 ignores the retain flag. It is Dram when the block is shared through a ReadFb
        // or StoreFb, and Retain2 otherwise.
        variable[3].StorageType = isShareData ? StorageType.Dram : StorageType.Retain2;
        funkblock = program.Generator.CreateInstance(fb);
        program.ListBlockInstance[ibc] = funkblock;
      }
      return funkblock;
    }
  }
}
