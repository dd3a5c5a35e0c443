/*
 * Encodes one menu element as a leaf object with type code 10. It holds a constant type byte of 1,
 * its text, and optionally references to its action group and its variable. The action reference
 * uses the id the shared manager holds for the action group, so that group has to be registered
 * with the manager before menu elements are formatted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.BinaryVisualizationFormat.Domain;
using JalmenexFormatTreePacker;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
	internal sealed class MenuElementFormatter : IObjectFormatter<IMenuElement>
	{
		public MenuElementFormatter(IIdGenerator generator, ICommonVisualizationEntitiesManager manager,
			Dictionary<Type, Func<object, ICommonVisualizationEntitiesManager, byte[]>> typeConverters)
		{
			_generator = generator;
			_typeConverters = typeConverters;
			_manager = manager;
		}

		public FormatObject MakeFormattedObject(IMenuElement valueToFormat)
		{
			var formattedType = new FormatAttribute
			(
				1,
				AttributeFormatter.ValueTypeAndAttributeToSingleByte
				(
					AttributeFormatter.ConstantValueAttributeType,
					AttributeFormatter.GetValueTypeBinary(typeof(byte))
				),
				((byte)1).ToFormat()
			);
			var formattedText = new FormatAttribute
			(
				2,
				AttributeFormatter.ValueTypeAndAttributeToSingleByte
				(
					AttributeFormatter.ConstantValueAttributeType,
					AttributeFormatter.GetValueTypeBinary(typeof(string))
				),
				_typeConverters[typeof(string)]
					.Invoke
					(
						valueToFormat.Text,
						null
					)
			);
			// The action attribute is built only when the group has at least one action; its bytes
			// are the manager's id for the group, passed through BitConverter.
			var actions = valueToFormat.ActionGroup.Actions.Any()
				? new FormatAttribute
				(
					4,
					AttributeFormatter.VidReferenceType,
					BitConverter.GetBytes
					(
						_manager.GetVisualizationObjectsGroupId(valueToFormat.ActionGroup)
					)
				)
				: null;

			// This attribute exists only when the element has a variable, and its converter is
			// handed the manager instead of null.
			var variable = valueToFormat.Variable != null
				? new FormatAttribute
				(
					5,
					AttributeFormatter.VariableReferenceType,
					_typeConverters[typeof(IVariable)].Invoke
					(
						valueToFormat.Variable,
						_manager
					)
				)
				: null;

			// Attribute order is type, then text, then actions and variable when present.
			var attributes = new List<FormatAttribute>
			{
				formattedType,
				formattedText
			};

			if (actions != null)
			{
				attributes.Add(actions);
			}

			if (variable != null)
			{
				attributes.Add(variable);
			}
            
			return new FormatObject
			(
				new List<FormatObject>(),
				attributes,
				10,
				_generator.GetNextId()
			);
		}

		private readonly IIdGenerator _generator;

		private readonly Dictionary<Type, Func<object, ICommonVisualizationEntitiesManager, byte[]>>
			_typeConverters;

		private readonly ICommonVisualizationEntitiesManager _manager;
	}
}
