using System;
using System.Collections.Generic;
using Jalmenex.ProgrammableRelay;
using Jalmenex.General;
using Jalmenex.Compiling.Properties;

// ReSharper disable once CheckNamespace
namespace Jalmenex.Compiling.Export
{
	/// <summary>
	/// Представляет элемент, единственным значением которого
	/// являются параметры.
	/// </summary>
	[Serializable]
	public class ExportOnlyParameters : ExportElement, IBuilderContract
	{
		// Параметры.
		private List<Parameter> parameters;
		/// <summary>
		/// Возвращает параметры.
		/// </summary>
		public List<Parameter> Parameters
		{
			// Created on first read, so Parameters is never null, while GetParameters and
			// GetValueToBuilder read the field directly.
			get { return parameters ?? (parameters = new List<Parameter>()); }
		}

		/// <summary>
		/// Инициализирует новый экземпляр класса
		/// <see cref="ExportOnlyParameters"/>.
		/// </summary>
		/// <param name="fb">Идентификатор компилируемого функционального блока.</param>
		public ExportOnlyParameters(int fb)
			: base(fb)
		{
			// Every parameter-only element is hidden in the algorithm diagram by default.
			IsHiding = true;
		}

		/// <summary>
		/// Инициализирует новый экземпляр класса
		/// <see cref="ExportOnlyParameters"/> с определенными
		/// параметрами.
		/// </summary>
		/// <param name="fb">Идентификатор компилируемого функционального блока.</param>
		/// <param name="parameters">Параметры из которых берутся значения.</param>
		public ExportOnlyParameters(int fb, IEnumerable<Parameter> parameters)
			: this(fb)
		{
			this.parameters = new List<Parameter>(parameters);
		}

		/// <summary>
		/// Инициализирует новый экземпляр класса
		/// <see cref="ExportOnlyParameters"/> с определенным
		/// параметром.
		/// </summary>
		/// <param name="fb">Идентификатор компилируемого функционального блока.</param>
		/// <param name="parameter">Параметр из которого берется значение.</param>
		public ExportOnlyParameters(int fb, Parameter parameter)
			: this(fb)
		{
			this.parameters = new List<Parameter>(new[] {parameter});
		}

		public IEnumerable<Parameter> GetParameters()
		{
			// May return null when the single-argument constructor was used and Parameters was
			// never read, while ExportElement.GetParameters returns an empty sequence in that
			// case.
			return parameters;
		}

		public object GetValueToBuilder(string nameProperty, IProgram program)
		{
			// Names are matched ignoring case and the first match wins, so "value" and "Value"
			// refer to the same parameter. A null list throws NullReferenceException here.
			var parameter = parameters.Find(p => string.Equals(p.NameProperty, nameProperty, StringComparison.OrdinalIgnoreCase));
			if (parameter == null)
				throw new InvalidOperationException(string.Format(Resources.String8, nameProperty));

			return parameter.Value;
		}
	}

	/// <summary>
	/// Представляет элемент для запроса входа.
	/// </summary>
	[Serializable]
	public sealed class ExportInputElement : ExportOnlyParameters, IBuilderContract
	{
		/// <summary>
		/// Инициализирует новый экземпляр класса
		/// <see cref="ExportInputElement"/>.
		/// </summary>
		/// <param name="parameter">Параметр из которого берется значение.</param>
		public ExportInputElement(Parameter parameter)
			: base(12, parameter) { }

		/// <summary>
		/// Hides the base method instead of overriding it, so a call through the base type or
		/// IBuilderContract returns the raw number and not the input.
		/// </summary>
		public new object GetValueToBuilder(string nameProperty, IProgram program)
		{
			// The stored value must be a boxed int; a long or a string throws InvalidCastException
			// on unboxing.
			return program.GetInput((int) base.GetValueToBuilder(nameProperty, program));
		}
	}

	/// <summary>
	/// Представляет элемент для запроса выхода.
	/// </summary>
	[Serializable]
	public sealed class ExportOutputElement : ExportOnlyParameters, IBuilderContract
	{
		/// <summary>
		/// Инициализирует новый экземпляр класса
		/// <see cref="ExportOutputElement"/>.
		/// </summary>
		/// <param name="parameter">Параметр из которого берется значение.</param>
		public ExportOutputElement(Parameter parameter)
			: base(13, parameter) { }

		/// <summary>
		/// Hides the base method, like the input element, so only calls through this type get the
		/// output object.
		/// </summary>
		public new object GetValueToBuilder(string nameProperty, IProgram program)
		{
			return program.GetOutput((int) base.GetValueToBuilder(nameProperty, program));
		}
	}
}
