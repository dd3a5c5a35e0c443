/*
 * Resolves a variable by Guid within a given program and reports whether a variable Guid is used.
 */
using System;
using Jalmenex.ProgrammableRelay.LowLevelStructures;

namespace Jalmenex.ProgrammableRelay
{
  public interface ISourceVariables
  {
    Variable GetVariable(Guid idVariable, ProgramCode program);

    /// <summary>
    /// Используется ли переменная
    /// </summary>
    bool IsUsed(Guid variableId);
  }
}
