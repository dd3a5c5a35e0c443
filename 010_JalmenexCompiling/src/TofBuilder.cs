/*
 * Builds the TOF block. CreateAlternateBlock returns the instance recorded for the contract or
 * creates one, and Build sets its PT from Time in whole milliseconds, emits the block and returns
 * its InstanceId.
 */
using Jalmenex.General;
using Jalmenex.ProgrammableRelay;
using System;

namespace Jalmenex.Compiling
{
  /// <summary> Построитель кода OFF - задержки</summary>
  public sealed class TofBuilder
  {
    private TofBuilder()
    {
    }

    /// <summary>
    /// Создает объект FunctionalBlockInstance и заполняет поля входными данными
    /// согласно навигатору IBuilderContract
    /// </summary>
    internal static Object Build(ProgramCode program, IBuilderContract ibc)
    {
      var funkblock = CreateAlternateBlock(program, false, ibc);
      // Rounds to the nearest millisecond: a Time of 1.2346 s gives 1234.6 + 0.5 = 1235.1, which
      // is floored to 1235.
      funkblock.SetValue("PT", (UInt32)Math.Floor(Convert.ToSingle(ibc.GetValueToBuilder("Time", program)) * 1000f + 0.5));
      program.AddFunctionalBlockToCode(funkblock);
      return funkblock.InstanceId;
    }

    public static FunctionalBlockInstance CreateAlternateBlock(ProgramCode program, bool isShareData, IBuilderContract ibc)
    {
      FunctionalBlockInstance funkblock;
      if (program.ListBlockInstance.TryGetValue(ibc, out funkblock) == false)
      {
        var fb = (FunctionalBlockTemplate)FunctionalBlocks.GetBlock(FB.TOF).Clone();        
        // Storage is set only when the instance is first created, so the first caller for a
        // contract fixes it: Build passes false for Retain2, and StoreFbBuilder passes true for
        // Dram.
        fb.Variables[0].StorageType = isShareData ? StorageType.Dram : StorageType.Retain2;
        funkblock = program.Generator.CreateInstance(fb);        
        program.ListBlockInstance[ibc] = funkblock; 
      }
      return funkblock;
    }
  }
}
