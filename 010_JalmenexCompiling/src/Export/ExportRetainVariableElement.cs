using System;
using Jalmenex.ProgrammableRelay;

// ReSharper disable once CheckNamespace
namespace Jalmenex.Compiling.Export
{
	/// <summary>
	/// Представляет сохраняемую локальную переменную при выключении контроллера.
	/// </summary>
	[Serializable]
	public sealed class ExportRetainVariableElement : ExportOnlyParameters, IBuildingElement
	{
		/// <summary>
		/// The index keeps retained variables of the same type and default separate, so duplicates
		/// with different indexes are not merged.
		/// </summary>
		private int index;
		private VariableType type;
		/// <summary>
		/// Значение поумолчанию.
		/// </summary>
		private object defaultValue;
		/// <summary>
		/// Инициализирует новый класс <see cref="ExportRetainVariableElement"/>
		/// </summary>
		/// <param name="fb">Идентификатор функционального блока.</param>
		/// <param name="index">Значение индекса переменной, необходим для предотвращения удаления дубликатов.</param>
		/// <param name="type">Тип создаваемой локальной переменной.</param>
		public ExportRetainVariableElement(int fb, int index, VariableType type, object defaultValue)
			: base(fb)
		{
			this.index = index;
			this.type = type;
			this.defaultValue = defaultValue;
		}

		public void Build(ProgramCode program, ICompiler compiler, ISynchronizationContext context)
		{
			// Only the Id of the retained variable is emitted as a constant under this block id;
			// the variable always goes to Storage_0.
			ConstantElement<int>.Create
				((FB) IdFB, program.GetRetainVariable(index, type, defaultValue, StorageType.Storage_0).Id).Build
					(program, compiler, context);
		}
	}
}
