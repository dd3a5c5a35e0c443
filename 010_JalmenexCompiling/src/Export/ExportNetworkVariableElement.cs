using System;
using Jalmenex.ProgrammableRelay;

// ReSharper disable once CheckNamespace
namespace Jalmenex.Compiling.Export
{
	/// <summary>
	///  Класс приема и передача данных по сети "эксперт". <br/>
	/// </summary>
	[Serializable]
	public sealed class ExportNetworkVariableElement : ExportElement, IBuildingElement
	{
		/// <summary>
		/// Stored only for the network exchange code; Build and the reverse helpers all throw
		/// NotSupportedException, so this element cannot be compiled.
		/// </summary>
		private VariableType type;
		/// <summary>
		/// Инициализирует новый класс <see cref="ExportNetworkVariableElement"/>
		/// </summary>
		/// <param name="source">Источник для инициализации.</param>
		/// <param name="type">Тип создаваемой локальной переменной.</param>
		public ExportNetworkVariableElement(ExportElement source, VariableType type)
		{
			// The categories list is shared with source rather than copied, so changing the
			// parameters of one element also changes the other.
			categories = source.Categories;
			fb = source.IdFB;
			Description = source.Description;
			Title = source.Title;
			IsHiding = source.IsHiding;
			this.type = type;
		}

		/// <summary>
		/// Переварачивает значение.
		/// В зависимости от указанных параметров операция
		/// выполняет побитовый обмен значения.
		/// </summary>
		/// <param name="value">Значения для переворота.</param>
		/// <param name="isReverseRegister">Значение <b>true</b> если
		/// включить обмен битов между байтами; в противном случае обмен битов
		/// между байтами выключен.</param>
		/// <param name="isReverseByte">Значение <b>true</b> если
		/// включить обмен байтов между регистрами; в противном случае обмен байтов
		/// между регистрами выключен.</param>
		/// <returns>
		/// Перевернутое значение <param ref="value"/> в соответствии с указанными
		/// параметрами <param ref="isReverseRegister"/> и <param ref="isReverseByte"/>
		/// </returns>
		public static object ReverseValue(object value, bool isReverseRegister, bool isReverseByte)
		{
			// Not supported: every call throws, whatever the flags.
			throw new NotSupportedException();
		}

		private static void ReverseRegister(ProgramCode program)
		{
			throw new NotSupportedException();
		}

		private static void ReverseByte(ProgramCode program)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Any program holding this element fails at this point, and the exception passes through
		/// the finally in CompilingElements, so the -1 line is still added.
		/// </summary>
		public void Build(ProgramCode program, ICompiler compiler, ISynchronizationContext context)
		{
			throw new NotSupportedException();
		}
	}
}
