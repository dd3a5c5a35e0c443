/*
 * Wraps all themes in one ThemesCollection object with no attributes and one child per theme in
 * input order, each encoded by the injected theme formatter.
 */
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.BinaryVisualizationFormat.Domain.Constants;
using Jalmenex.GraphicInterfaces;
using JalmenexFormatTreePacker;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
	internal class ThemeCollectionFormatter : IObjectFormatter<IEnumerable<IReadOnlyTheme>>
	{
		private readonly IObjectFormatter<IReadOnlyTheme> _themeFormatter;
		private readonly IIdGenerator _idGenerator;

		public ThemeCollectionFormatter(IObjectFormatter<IReadOnlyTheme> themeFormatter, IIdGenerator idGenerator)
		{
			_themeFormatter = themeFormatter ?? throw new ArgumentNullException(nameof(themeFormatter));
			_idGenerator = idGenerator ?? throw new ArgumentNullException(nameof(idGenerator));
		}

		public FormatObject MakeFormattedObject(IEnumerable<IReadOnlyTheme> valueToFormat)
		{
			// The themes are formatted before the collection's own GetNextId call; an empty
			// sequence yields a collection with no children.
			return new FormatObject(
				valueToFormat
					.Select(theme => _themeFormatter.MakeFormattedObject(theme))
					.ToList(),
				new List<FormatAttribute>(), VisualObjectTypeId.ThemesCollection,
				_idGenerator.GetNextId());
		}
	}
}
