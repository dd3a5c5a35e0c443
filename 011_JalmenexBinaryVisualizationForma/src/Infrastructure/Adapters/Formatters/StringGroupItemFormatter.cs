/*
 * Encodes one string group item as a childless String object with two attributes: a StaticString
 * type byte, and the item's BindedVariableValue under a uint type byte. The item's text is not
 * written here; StringGroupFormatter places it in the parent's joined text attribute.
 */
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.BinaryVisualizationFormat.Domain.Constants;
using Jalmenex.GraphicInterfaces;
using JalmenexFormatTreePacker;
using System;
using System.Collections.Generic;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
	internal class StringGroupItemFormatter : IObjectFormatter<IStringGroupItem>
	{
		private readonly IIdGenerator _generator;

		public StringGroupItemFormatter(IIdGenerator generator)
		{
			_generator = generator ?? throw new ArgumentNullException(nameof(generator));
		}

		public FormatObject MakeFormattedObject(IStringGroupItem valueToFormat)
		{
			var stringTypeAttribute = new FormatAttribute(StringAttributeId.StringType,
				AttributeFormatter.ValueTypeAndAttributeToSingleByte(
					AttributeFormatter.ConstantValueAttributeType,
					AttributeFormatter.GetValueTypeBinary(typeof(byte))), FormattingValuesExtensions.ToFormat(StringType.StaticString));

			// BindedVariableValue is converted by FormattingValuesExtensions.ToFormat and paired
			// with the uint type byte under the VariableValue attribute id.
			var conditionValue = new FormatAttribute(StringAttributeId.VariableValue,
				AttributeFormatter.ValueTypeAndAttributeToSingleByte(
					AttributeFormatter.ConstantValueAttributeType,
					AttributeFormatter.GetValueTypeBinary(typeof(uint))),
				FormattingValuesExtensions.ToFormat(valueToFormat.BindedVariableValue));

			var attributes = new List<FormatAttribute> {stringTypeAttribute, conditionValue};
			return new FormatObject(new List<FormatObject>(), attributes, VisualObjectTypeId.String,
				_generator.GetNextId());
		}
	}
}
