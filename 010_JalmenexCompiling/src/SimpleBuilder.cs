using Jalmenex.General;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.Compiling
{
  /// <summary> Построитель кода заглушки</summary>
  public static class SimpleBuilder
  {
    /// <summary> Добавляет в код инструкцию функционального блока без параметров</summary>
    public static object Build(ProgramCode program, IBuilderContract ibc)
    {
      // Used for every opcode that has no parameters. The kind comes from IdFB.
      program.AddFunctionalBlockToCode((FB)ibc.IdFB);
      return null;
    }
  }
}
