using System;
using Jalmenex.ProgrammableRelay;

// ReSharper disable once CheckNamespace
namespace Jalmenex.Compiling.Export
{
	/// <summary>
	/// Представляет элемент для компиляции дня недели для ПЛК
	/// ПР-103 и аналогов.<br/>
	/// </summary>
	[Serializable]
	public sealed class ExportClockWeekElement : ExportClockElement, IBuildingElement
	{
		/// <summary>
		/// Инициализирует новый экземпляр класса
		/// <see cref="ExportClockWeekElement"/>.
		/// </summary>
		public ExportClockWeekElement(string title, int fb, Category category)
			: base(title, fb, category) { }

		public override void Build(ProgramCode program, ICompiler compiler, ISynchronizationContext context)
		{
			// The weekday setting is prepared before the clock code; base.Build then adds the
			// clock constants and block, and the trailing Clean follows them.
			ConstantElement<int>.Create((FB) 12, program.GetWeek()).Build(program, compiler, context);
			program.AddCodeLine(program.Generator.Create(FB.BigToLittleWord));
			// Convert.ToInt32 accepts an enum, a boxed number or a numeric string for "ValueType",
			// and throws when the parameter is missing or cannot be converted.
			ConstantElement<int>.Create((FB) 30, Convert.ToInt32(GetValueToBuilder("ValueType", program))).Build(program, compiler, context);
			program.AddCodeLine(program.Generator.Create(FB.Clean));
			// Offset 0 for SaveToVariableByOffset, so the value is written to the start of the
			// variable.
			ConstantElement<int>.Create((FB) 30, 0).Build(program, compiler, context);
			program.AddCodeLine(program.Generator.Create(FB.SaveToVariableByOffset));
			base.Build(program, compiler, context);
			program.AddCodeLine(program.Generator.Create(FB.Clean));
		}
	}
}
