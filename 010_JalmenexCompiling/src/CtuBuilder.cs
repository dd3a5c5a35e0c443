using Jalmenex.General;
using Jalmenex.ProgrammableRelay;
using System;

namespace Jalmenex.Compiling
{
  /// <summary>Построитель кода сумматора</summary>
  public sealed class CtuBuilder
  {
    private CtuBuilder()
    {
    }

    /// <summary>
    /// Создает объект FunctionalBlockInstance и заполняет поля входными данными
    /// согласно навигатору IBuilderContract
    /// </summary>
    public static Object Build(ProgramCode program, IBuilderContract ibc)
    {
      // Unlike RV in CtnBuilder, PV is converted to Int32 first, so a non-numeric value throws
      // here.
      var funkblock = CreateAlternateBlock(program, false, ibc);
      funkblock.SetValue("PV", Convert.ToInt32(ibc.GetValueToBuilder("Value", program)));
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
        // Retain is used only if it is requested and the device supports it. Otherwise the
        // variables fall back to Dram.
        StorageType type = (bool)ibc.GetValueToBuilder("IsUseRetain", program) && DeviceDescription.ExistTypeStorage(program.Generator.DeviceDescription, StorageType.Retain) 
          ? StorageType.Retain : StorageType.Dram;
        
        var fb = (FunctionalBlockTemplate)FunctionalBlocks.GetBlock(FB.CTU).Clone();
        var variable = fb.Variables;
        // In this block the variable whose placement depends on isShareData is variable 0, not the
        // last one.
        variable[0].StorageType = isShareData ? StorageType.Dram : StorageType.Retain2;
        variable[1].StorageType = type;
        variable[2].StorageType = type;
        funkblock = program.Generator.CreateInstance(fb);
        program.ListBlockInstance[ibc] = funkblock;
      }
      return funkblock;
    }
  }
}
