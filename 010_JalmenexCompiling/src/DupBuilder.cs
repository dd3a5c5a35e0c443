using Jalmenex.General;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.Compiling
{
  /// <summary> Построитель кода дублирования</summary>
  public static class DupBuilder
  {
    /// <summary>
    /// Построитель кода дублирования
    /// </summary>
    public static object Build(ProgramCode program, IBuilderContract e)
    {
      // Emits the opcode only. The contract is not read.
      program.AddFunctionalBlockToCode(FB.DUP);
      return null;
    }
  }
}
