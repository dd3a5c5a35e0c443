using Jalmenex.General;
using Jalmenex.ProgrammableRelay;
namespace Jalmenex.Compiling
{
  /// <summary> Построитель кода сдвиг влево</summary>
  public sealed class LshiftBuilder
  {
    private LshiftBuilder()
    {
    }

    /// <summary> Добавляет в код инструкцию сдвига влево</summary>
    public static object Build(ProgramCode program, IBuilderContract ibc)
    {
      // Emits the fixed LSHIFT opcode. The contract is ignored.
      program.AddFunctionalBlockToCode(FB.LSHIFT);
      return null;
    }
  }
}
