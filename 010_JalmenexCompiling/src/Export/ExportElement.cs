using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Jalmenex.ProgrammableRelay;
using Jalmenex.General;
using Jalmenex.Compiling.Properties;

// ReSharper disable once CheckNamespace
namespace Jalmenex.Compiling.Export
{
	/// <summary>
	/// Представляет доступный функциональный блок для кросс-компилятора.
	/// </summary>
	[Serializable]
	public class ExportElement : IBuilderContract, IBuildingElement
	{
		// Идентификатор функционального блока.
		protected int fb;
		// Коллекция групп с параметрами.
		protected List<Category> categories;
		// Заголовек функционального блока.
		private string title;
		private string description;
		private bool isHiding;
		/// <summary>
		/// Значение <b>true</b> если необходимо скрывать имя функционального блока из
		/// схемы алгоритма; в противном случае <b>false</b>.
		/// </summary>
		public bool IsHiding
		{
			set { isHiding = value; }
			get { return isHiding; }
		}

		/// <summary>
		/// Возвразает или задает описание функционального блока.
		/// </summary>
		public string Description
		{
			set { description = value; }
			get { return description; }
		}

		/// <summary>
		/// Возвращает или задает строку, представляющую заголовок функционального
		/// блока.
		/// </summary>
		public string Title
		{
			set { title = value; }
			get { return title; }
		}

		/// <summary>
		/// Возвраает группы параметров с параметрами.
		/// </summary>
		[XmlIgnore]
		public List<Category> Categories
		{
			// Created on first read, but GetValueToBuilder uses the field, so on an element
			// without categories it throws NullReferenceException instead of returning an empty
			// result.
			get { return categories ?? (categories = new List<Category>()); }
		}

		/// <summary>
		/// Инициализирует новый экземпляр класса
		/// <see cref="ExportElement"/>.
		/// </summary>
		public ExportElement() { }

		/// <summary>
		/// Инициализирует новый экземпляр класса
		/// <see cref="ExportElement"/>.
		/// </summary>
		/// <param name="fb">Идентификатор компилируемого функционального блока.</param>
		public ExportElement(int fb)
		{
			this.fb = fb;
		}

		/// <summary>
		/// Инициализирует новый экземпляр класса
		/// <see cref="ExportElement"/>.
		/// </summary>
		/// <param name="fb">Идентификатор компилируемого функционального блока.</param>
		/// <param name="properties">Параметры элемента.</param>
		public ExportElement(int fb, Category properties)
			: this(fb)
		{
			categories = new List<Category>(new[] {properties});
		}

		/// <summary>
		/// Инициализирует новый экземпляр класса
		/// <see cref="ExportElement"/>.
		/// </summary>
		/// <param name="title">Строка для отображения.</param>
		/// <param name="fb">Идентификатор компилируемого функционального блока.</param>
		/// <param name="properties">Параметры элемента.</param>
		public ExportElement(string title, int fb, Category properties)
			: this(fb, properties)
		{
			this.title = title;
		}

		public IEnumerable<Parameter> GetParameters()
		{
			// Goes through categories in list order and then parameters in order; the lazy
			// property means an element without categories yields nothing.
			foreach (var prop in Categories)
			foreach (var par in prop.Parameters)
				yield return par;
		}

		public object GetValueToBuilder(string nameProperty, IProgram program)
		{
			Parameter parameter = null;
			// Stops at the first category that has a matching name, so an earlier category hides
			// the same name in later ones.
			foreach (var cat in categories)
			{
				parameter = cat.Parameters.Find(p => string.Equals(p.NameProperty, nameProperty, StringComparison.OrdinalIgnoreCase));
				if (parameter != null) break;
			}

			if (parameter == null)
				throw new InvalidOperationException(string.Format(Resources.String8, nameProperty));

			return parameter.Value;
		}
		/// <summary>
		/// Возвращает идентификатор, представляющий функциональный блок.
		/// </summary>
		public int IdFB
		{
			get { return fb; }
		}

		public void Build(ProgramCode program, ICompiler compiler, ISynchronizationContext context)
		{
			Func<ProgramCode, IBuilderContract, object> builder;
			// An unregistered IdFB fails with a message naming the block; the cast prints the enum
			// name, or just the number if it is not defined.
			if (!BuilderFactory.Builders.TryGetValue((FB) IdFB, out builder))
				throw new InvalidOperationException(string.Format(Resources.String9, (FB) IdFB));

			builder(program, this);
		}

		// Library blocks take no part in simulation.
		public void SimulationInput(ProgramCode program, ICompiler compiler, ISynchronizationContext context) { }

		public void SimulationOutput(ProgramCode program, ICompiler compiler, ISynchronizationContext context) { }

		public override string ToString()
		{
			// A null title gives ", " followed by the block name.
			return title + ", " + (FB) fb;
		}
	}
}
