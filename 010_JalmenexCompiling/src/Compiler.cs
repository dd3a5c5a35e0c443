using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Jalmenex.ProgrammableRelay;
using Jalmenex.Compiling.Properties;

namespace Jalmenex.Compiling
{
	/// <summary>
	/// Класс компиляции программ.
	/// </summary>
	public sealed class Compiler
	{
		// Формирование ошибок конфигурации.
		private readonly ICompiler _containerErrors;
		/// <summary>
		/// Set-once hook run after each program's elements are built and before the stack check, so
		/// code it adds still has to leave the stack balanced.
		/// </summary>
		private Action<ProgramCode, ICompiler> _addCodeAfterBuildCommand; // Действия выполняемые при компиляции кода.
		/// <summary>
		/// Действия, выполняемые при компиляции кода в конце.
		/// </summary>
		public Action<ProgramCode, ICompiler> AddCodeToEndProgramCommand
		{
			set
			{
				// Assigning a second time throws even when the new value is null, so a hook cannot
				// be replaced or cleared once set.
				if (_addCodeAfterBuildCommand != null)
					throw new ProgrammableRelayException();
				_addCodeAfterBuildCommand = value;
			}
			get { return _addCodeAfterBuildCommand; }
		}

		private ICompilerState _state;
		/// <summary>
		/// Состояние компилятора.
		/// </summary>
		public ICompilerState State
		{
			// A null state is only reported when read through this property; CompilingElements
			// uses the field directly and would fail with a NullReferenceException instead.
			get { return _state ?? throw new InvalidOperationException(); }
			set { _state = value; }
		}

		public Compiler(ICompiler containerErrors, ICompilerState state)
		{
			_containerErrors = containerErrors;
			_state = state;
		}

		/// <summary>
		/// Выполняет компиляцию программ.
		/// </summary>
		/// <param name="programItems">Программы для компиляции.</param>
		/// <param name="cancellationToken">Токен отмены задачи.</param>
		public void CompilePrograms(IEnumerable<ProgramItem> programItems, CancellationToken cancellationToken)
		{
			foreach (var programItem in programItems)
			{
				var program = programItem.Program;
				// The start index of variables is stored here before building, and
				// CompilingElements reloads it, so every build of this program starts from the
				// same variable index.
				program.SaveBeginIndexVariable();
				CompilingElements(program, programItem.Elements, cancellationToken);
			}
		}

		/// <summary>
		/// Начало построения генератора.
		/// </summary>
		/// <param name="generator">Генератор скрипта.</param>
		/// <param name="stream">Поток для записи сформированных байт скрипта.</param>
		public void StartBuildingGeneratorToStream(Generator generator, Stream stream)
		{
			generator.BuildAll(stream);
		}

		/// <summary>
		/// Компилирует элементы в правило.
		/// </summary>
		/// <param name="program">Код программы для построения.</param>
		/// <param name="elements">Коллекция элементов.</param>
		/// <param name="cancellationToken">Токен отмены задачи.</param>
		public void CompilingElements(ProgramCode program, IEnumerable<IBuilder> elements, CancellationToken cancellationToken)
		{
			try
			{
				// Restores the saved variable index and resets the code line, so direct calls on a
				// program never passed through CompilePrograms depend on whatever index it already
				// holds.
				program.LoadBeginIndexVariable();
				program.ResetCodeLine();
				_state.HandleStartToBuilding();
				foreach (var element in elements)
				{
					// Cancellation is checked once before each element, so a cancelled build ends
					// with an OperationCanceledException between elements, never in the middle of
					// one.
					cancellationToken.ThrowIfCancellationRequested();
					_state.HandleBuildElement(element, program, _containerErrors);
				}

				_state.HandleBuildCompleted();
				// Действия после компиляции...
				if (_addCodeAfterBuildCommand != null)
					_addCodeAfterBuildCommand(program, _containerErrors);

				// Anything still left on the stack after the final hook means unbalanced code, and
				// the whole build fails.
				if (program.Stack.Count > 0)
					throw new ProgrammableRelayException(Resources.String10);
			}
			finally
			{
				// The -1 line is appended even when building throws or is cancelled, so the
				// program always ends with this terminator line.
				program.AddCodeLine(-1);
			}
		}
	}
}
