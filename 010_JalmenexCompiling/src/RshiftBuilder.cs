using Jalmenex.General;
using Jalmenex.ProgrammableRelay;
namespace Jalmenex.Compiling
{
  /// <summary> Построитель кода сдвиг вправо</summary>
  public sealed class RshiftBuilder
  {
    private RshiftBuilder()
    {
    }

    /// <summary> Добавляет в код инструкцию сдвига вправо</summary>
    public static object Build(ProgramCode program, IBuilderContract ibc)
    {
      // Emits the fixed RSHIFT opcode. The contract is ignored.
      program.AddFunctionalBlockToCode(FB.RSHIFT);
      return null;
    }
  }
}
