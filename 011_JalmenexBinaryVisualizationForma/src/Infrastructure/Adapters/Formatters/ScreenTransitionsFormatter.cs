/*
 * Groups the transitions of one screen into a single FormatObject. Each transition is encoded by
 * the injected per-transition formatter and becomes a child, and the group itself carries only an
 * action type attribute. The group's object type id depends on the format version.
 */
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.GraphicInterfaces;
using JalmenexFormatTreePacker;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
	internal class ScreenTransitionsFormatter : IObjectFormatter<IEnumerable<ITransitionByVariable>>
	{
		private const byte ActionTypeAttributeId = 1;
		private const byte ScreenTransitionsGroupTypeValue = 0;
		private readonly IIdGenerator _idGenerator;

		private readonly IObjectFormatter<ITransitionByVariable> _transitionFormatter;
		private readonly int _formatVersion;

		public ScreenTransitionsFormatter(IIdGenerator idGenerator,
			IObjectFormatter<ITransitionByVariable> transitionFormatter,
			int formatVersion = 1)
		{
			_idGenerator = idGenerator ?? throw new ArgumentNullException(nameof(idGenerator));
			_transitionFormatter = transitionFormatter ?? throw new ArgumentNullException(nameof(transitionFormatter));
			_formatVersion = formatVersion;
		}

		public FormatObject MakeFormattedObject(IEnumerable<ITransitionByVariable> valueToFormat)
		{
			// Children are formatted before this group's own GetNextId call below.
			var transitionFormatObjects = valueToFormat.Select(_transitionFormatter.MakeFormattedObject).ToList();

			// The action type payload is new byte[1], a single zero byte.
			var attrs = new List<FormatAttribute>
			{
				new FormatAttribute(ActionTypeAttributeId, AttributeFormatter.ValueTypeAndAttributeToSingleByte(
					AttributeFormatter.ConstantValueAttributeType,
					AttributeFormatter.GetValueTypeBinary(typeof(byte))), new byte[1])
			};

			// Format version 1 gives object type 23; any other version, such as 2, gives 252.
			var objectId = _formatVersion == 1
				? (byte) 23
				: (byte) 252;

			return new FormatObject(transitionFormatObjects, attrs, objectId,
				_idGenerator.GetNextId());
		}
	}
}
