using System;
using System.Collections.Generic;
using Jalmenex.ProgrammableRelay.LowLevelStructures;

namespace Jalmenex.ProgrammableRelay.Helper
{
  /// <summary>
  /// Упрощает построение программы.
  /// Содержит программу и описание памяти
  /// </summary>
  public sealed class BuildingFacade
  {
    /// <summary>
    /// Программа
    /// Должна быть неизменяемой
    /// </summary>
    private readonly ProgramCode _program;

    /// <summary>
    /// Менеджер памяти
    /// </summary>
    private readonly CompositeGenerator _compositeGenerator;
    /// <summary>
    /// Stored as given with no null check.
    /// </summary>
    private readonly ISourceVariables _managerVariables;

    /// <summary>
    /// Менеджер переменных
    /// </summary>
    public ISourceVariables ManagerVariables
    {
      get { return _managerVariables; }
    }

    /// <summary>
    /// Программа
    /// </summary>
    public ProgramCode Program
    {
      get { return _program; }
    }

    /// <summary>
    /// Менеджер памяти
    /// </summary>
    public CompositeGenerator CompositeGenerator
    {
      get { return _compositeGenerator; }
    }

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="program">Программа</param>
    /// <param name="compositeGenerator">Менеджер памяти</param>
    /// <param name="managerVariables">Менеджер переменных</param>
    public BuildingFacade(ProgramCode program, CompositeGenerator compositeGenerator, ISourceVariables managerVariables)
    {
      // The program is kept by reference; its summary requires it to stay unchanged after this
      // point.
      _program = program;
      _compositeGenerator = compositeGenerator;
      _managerVariables = managerVariables;
    }

    /// <summary>
    /// Смещение глобальной переменной в холяве микрокода.
    /// </summary>
    /// <param name="variable">Переменная</param>
    /// <exception cref="ArgumentNullException">Переменная=null</exception>
    /// <exception cref="KeyNotFoundException">Переменна отсутствует</exception>
    public int GetGlobalVariableOffset(Variable variable)
    {
      // Throws ArgumentNullException on a null variable and KeyNotFoundException if the variable
      // has no global slot.
      return _compositeGenerator.GlobalVariableDictionary.GetOffset(variable);
    }

  }
}
