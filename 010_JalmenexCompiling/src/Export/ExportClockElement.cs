using System;
using System.Xml.Serialization;
using Jalmenex.ProgrammableRelay;
using Jalmenex.General;

// ReSharper disable once CheckNamespace
namespace Jalmenex.Compiling.Export
{
	/// <summary>
	/// Представляет элемент для компиляции времени для ПЛК
	/// ПР-103 и аналогов.<br/>
	/// </summary>
	[Serializable]
	public class ExportClockElement : ExportElement, IBuildingElement
	{
		/// <summary>
		/// Инициализирует новый экземпляр класса
		/// <see cref="ExportClockElement"/>.
		/// </summary>
		public ExportClockElement(string title, int fb, Category category)
			: base(title, fb, category) { }

		public virtual void Build(ProgramCode program, ICompiler compiler, ISynchronizationContext context)
		{
			// Throws InvalidCastException when the "Value" parameter does not hold a ClockValue.
			var value = (ClockValue) GetValueToBuilder("Value", program);
			// The off date is pushed before the on date and the clock number last; the block
			// registered under IdFB relies on this order.
			ConstantElement<uint>.Create((FB) 30, value.DateOffToUInt32()).Build(program, compiler, context);
			ConstantElement<uint>.Create((FB) 30, value.DateOnToUInt32()).Build(program, compiler, context);
			ConstantElement<int>.Create((FB) 12, program.GetClock()).Build(program, compiler, context);
			// Throws KeyNotFoundException when no builder is registered for IdFB, unlike
			// ExportElement.Build, which reports the missing block by name.
			BuilderFactory.Builders[(FB) IdFB](program, this);
		}
	}
}
