/*
 * Gathers every string group reachable from control properties across all screens into one
 * StringCollection object. Property values are flattened once, then three passes run in a fixed
 * order: plain string groups, the string groups of parameters in parameter groups, and menu string
 * groups. Each group is encoded by the matching formatter, registered in the entities manager
 * under its new instance id, and appended as a child. Children therefore follow pass order first,
 * then screen, control and property order within a pass.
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
	internal class StringsCollectionFormatter : IObjectFormatter<IEnumerable<IUserGraphicScreen>>
	{
		private readonly IObjectFormatter<IStringGroup> _stringGroupFormatter;
		private readonly IObjectFormatter<IMenuStringGroup> _menuStringsGroupFormatter;
		private readonly ICommonVisualizationEntitiesManager _manager;
		private readonly IIdGenerator _generator;

		public StringsCollectionFormatter(IObjectFormatter<IStringGroup> stringGroupFormatter,
			IObjectFormatter<IMenuStringGroup> menuStringsGroupFormatter,
			ICommonVisualizationEntitiesManager manager, IIdGenerator generator)
		{
			_stringGroupFormatter = stringGroupFormatter ?? throw new ArgumentNullException(nameof(stringGroupFormatter));
			_menuStringsGroupFormatter = menuStringsGroupFormatter ??
			                             throw new ArgumentNullException(nameof(menuStringsGroupFormatter));
			_manager = manager ?? throw new ArgumentNullException(nameof(manager));
			_generator = generator ?? throw new ArgumentNullException(nameof(generator));
		}

		public FormatObject MakeFormattedObject(IEnumerable<IUserGraphicScreen> screens)
		{
			var children = new List<FormatObject>();

			// ToList lets the three passes read one snapshot of the property values instead of
			// walking the screens three times.
			var propertiesValues = screens.SelectMany(screen => screen.ControlElements)
				.SelectMany(control => control.Properties)
				.Select(property => property.Value)
				.ToList();

			// There is no de-duplication: a group reached through two properties is formatted and
			// registered once per occurrence.
			void FormatDynamicStrings()
			{
				var strings = propertiesValues.OfType<IStringGroup>();
				foreach (var item in strings)
				{
					var dynamicStringFormatObject = _stringGroupFormatter.MakeFormattedObject(item);
					_manager.AddVisualizationObjectsGroupWithId(item, dynamicStringFormatObject.InstanceId);
					children.Add(dynamicStringFormatObject);
				}
			}

			void FormatStringsFromParameterCollections()
			{
				// Every parameter of every parameter group contributes its StringGroup, encoded
				// with the same formatter as plain string groups.
				var strings = propertiesValues.OfType<IParameterGroup>()
					.SelectMany(item => item.GetParameters())
					.Select(item => item.StringGroup);

				foreach (var item in strings)
				{
					var dynamicStringFormatObject = _stringGroupFormatter.MakeFormattedObject(item);
					_manager.AddVisualizationObjectsGroupWithId(item, dynamicStringFormatObject.InstanceId);
					children.Add(dynamicStringFormatObject);
				}
			}

			void FormatMenuStrings()
			{
				// Menu groups go through their own formatter but are registered with the same
				// manager call.
				var strings = propertiesValues.OfType<IMenuStringGroup>();
				foreach (var item in strings)
				{
					var menuStringFormatObject = _menuStringsGroupFormatter.MakeFormattedObject(item);
					_manager.AddVisualizationObjectsGroupWithId(item, menuStringFormatObject.InstanceId);
					children.Add(menuStringFormatObject);
				}
			}

			FormatDynamicStrings();
			FormatStringsFromParameterCollections();
			FormatMenuStrings();

			return new FormatObject(children, new List<FormatAttribute>(), VisualObjectTypeId.StringCollection, _generator.GetNextId());
		}
	}
}
