/*
 * Encodes a string group as a GroupStrings object whose children are its items, each encoded by
 * the injected item formatter. Its own attributes mark it as a dynamic string and carry all item
 * texts in one text attribute. The text bytes come from the string entry of the injected converter
 * map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.BinaryVisualizationFormat.Domain.Constants;
using Jalmenex.GraphicInterfaces;
using JalmenexFormatTreePacker;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
	internal class StringGroupFormatter : IObjectFormatter<IStringGroup>
	{
		private readonly IObjectFormatter<IStringGroupItem> _stringGroupItemFormatter;
		private readonly IIdGenerator _generator;
		/// <summary>
		/// Converters keyed by value type; this formatter only reads the typeof(string) entry.
		/// </summary>
		private readonly Dictionary<Type, Func<object, ICommonVisualizationEntitiesManager, byte[]>> _typeConverters;
		private readonly int _formatVersion;

		public StringGroupFormatter(IObjectFormatter<IStringGroupItem> stringFormatter, IIdGenerator generator,
			Dictionary<Type, Func<object, ICommonVisualizationEntitiesManager, byte[]>> typeConverters,
			int formatVersion = 1)
		{
			_stringGroupItemFormatter = stringFormatter ?? throw new ArgumentNullException(nameof(stringFormatter));
			_generator = generator ?? throw new ArgumentNullException(nameof(generator));
			_typeConverters = typeConverters;
			_formatVersion = formatVersion;
		}

		public FormatObject MakeFormattedObject(IStringGroup valueToFormat)
		{
			// A null group throws ArgumentNullException. The items are copied to a list once, so
			// the children and the joined text follow the same order.
			var stringGroupItems = (valueToFormat ?? throw new ArgumentNullException(nameof(valueToFormat))).Strings
				.ToList();

			var itemsFormattedObjects =
				stringGroupItems.Select(_stringGroupItemFormatter.MakeFormattedObject).ToList();


			// The group is tagged DynamicString, while StringGroupItemFormatter tags each child
			// item StaticString.
			var stringModeAttribute = new FormatAttribute(StringAttributeId.StringType,
				AttributeFormatter.ValueTypeAndAttributeToSingleByte(
					AttributeFormatter.ConstantValueAttributeType,
					AttributeFormatter.GetValueTypeBinary(typeof(byte))), FormattingValuesExtensions.ToFormat(StringType.DynamicString));

			// Items are joined with "\n", e.g. "On" and "Off" become "On\nOff", so line i belongs
			// to child i. An empty group gives an empty string. The
			// converter map must hold typeof(string) and is called with a null manager.
			var stringGroupArrayAttribute = new FormatAttribute(StringAttributeId.Text,
				AttributeFormatter.ValueTypeAndAttributeToSingleByte(
					AttributeFormatter.ConstantValueAttributeType,
					AttributeFormatter.GetValueTypeBinary(typeof(string))),
				_typeConverters[typeof(string)](
					string.Join("\n", stringGroupItems.Select(s => s.StringValue)), null));

			var attributes = new List<FormatAttribute> {stringModeAttribute, stringGroupArrayAttribute};

			// The group's id is drawn only after the item formatter has run for every item.
			return new FormatObject(itemsFormattedObjects, attributes, VisualObjectTypeId.GroupStrings, _generator.GetNextId());
		}
	}
}
