/*
 * Emits the AND, OR, XOR or NOT opcode taken from IdFB and returns the call's result.
 */
using Jalmenex.ProgrammableRelay;
using Jalmenex.General;
using System;

namespace Jalmenex.Compiling
{
  internal static class LogicBuilder
  {
    public static Object Build(ProgramCode program, IBuilderContract ibc)
    {
      return program.AddFunctionalBlockToCode((FB)ibc.IdFB);
    }
  }
}
