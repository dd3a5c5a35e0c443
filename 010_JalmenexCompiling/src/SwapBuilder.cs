using Jalmenex.General;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.Compiling
{
  /// <summary> Построитель кода обмена</summary>
  public sealed class SwapBuilder
  {
    private SwapBuilder()
    {
    }

    /// <summary> Добавляет в код инструкцию обмена</summary>    
    public static object Build(ProgramCode program, IBuilderContract ibc)
    {
      // Emits the fixed SWAP opcode. The contract is ignored.
      program.AddFunctionalBlockToCode(FB.SWAP);
      return null;
    }
  }
}
