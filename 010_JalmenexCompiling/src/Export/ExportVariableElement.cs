using System;
using Jalmenex.ProgrammableRelay;

// ReSharper disable once CheckNamespace
namespace Jalmenex.Compiling.Export
{
	/// <summary>
	/// Представляет локальную переменную.
	/// </summary>
	[Serializable]
	public sealed class ExportVariableElement : ExportOnlyParameters, IBuildingElement
	{
		private readonly int index;
		private readonly VariableType type;

		/// <summary>
		/// Инициализирует новый класс <see cref="ExportVariableElement"/>
		/// </summary>
		/// <param name="fb">Идентификатор функционального блока.</param>
		/// <param name="index">Индекс переменной.</param>
		/// <param name="type">Тип локальной переменной.</param>
		public ExportVariableElement(int fb, int index, VariableType type)
			: base(fb)
		{
			this.index = index;
			this.type = type;
		}

		public void Build(ProgramCode program, ICompiler compiler, ISynchronizationContext context)
		{
			// _N is rejected before any variable is allocated, so nothing is added to the program
			// for it.
			if (type == VariableType._N)
				throw new InvalidOperationException();
			// Only the Id of the variable is pushed, as a constant under IdFB.
			var variable = program.GetVariable(index, type);
			ConstantElement<int>.Create((FB) IdFB, variable.Id).Build(program, compiler, context);
		}
	}
}
