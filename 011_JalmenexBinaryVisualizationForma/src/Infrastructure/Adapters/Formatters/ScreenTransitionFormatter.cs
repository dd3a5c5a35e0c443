/*
 * Encodes one transition-by-variable as a childless FormatObject of object type 23 with three
 * attributes: a constant action type byte, a reference to the target screen and a reference to the
 * variable. Both references are resolved through the entities manager from the Id of the target
 * and the Id of the variable.
 */
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.GraphicInterfaces;
using JalmenexFormatTreePacker;
using System;
using System.Collections.Generic;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
	internal class ScreenTransitionFormatter : IObjectFormatter<ITransitionByVariable>
	{
		/// <summary>
		/// Written as the single payload byte of the action type attribute; the group object in
		/// ScreenTransitionsFormatter writes a zero byte under the same attribute id.
		/// </summary>
		private const byte ScreenTransitionTypeValue = 6;
		private const byte ActionTypeAttributeId = 1;
		private const byte ReferenceToScreenAttributeId = 2;
		private const byte ReferenceToVariableAttributeId = 3;
		private const byte ObjectTypeId = 23;
		private readonly IIdGenerator _idGenerator;
		private readonly ICommonVisualizationEntitiesManager _manager;

		public ScreenTransitionFormatter(IIdGenerator idGenerator, ICommonVisualizationEntitiesManager manager)
		{
			_idGenerator = idGenerator ?? throw new ArgumentNullException(nameof(idGenerator));
			_manager = manager ?? throw new ArgumentNullException(nameof(manager));
		}

		public FormatObject MakeFormattedObject(ITransitionByVariable valueToFormat)
		{
			var instanceId = _idGenerator.GetNextId();
			return new FormatObject(new List<FormatObject>(0), CreateAttributes(valueToFormat), ObjectTypeId,
				instanceId);
		}

		private List<FormatAttribute> CreateAttributes(ITransitionByVariable valueToFormat)
		{
			var actionType = new FormatAttribute(ActionTypeAttributeId,
				AttributeFormatter.ValueTypeAndAttributeToSingleByte(
					AttributeFormatter.ConstantValueAttributeType,
					AttributeFormatter.GetValueTypeBinary(typeof(byte))),
				new[] {ScreenTransitionTypeValue});
			// Target.Id is mapped through GetScreenId, the lookup ScreenFormatter uses for a
			// screen's own instance id. The bytes of the result go under the VidReferenceType
			// marker.
			var referenceToScreen = new FormatAttribute(ReferenceToScreenAttributeId,
				AttributeFormatter.VidReferenceType,
				BitConverter.GetBytes(_manager.GetScreenId(valueToFormat.Target.Id)));
			var referenceToVariable = new FormatAttribute(ReferenceToVariableAttributeId,
				AttributeFormatter.VariableReferenceType,
				BitConverter.GetBytes(_manager.GetVariableId(valueToFormat.Variable.Id)));
			// Attribute order is fixed: action type, screen reference, variable reference.
			return new List<FormatAttribute>
			{
				actionType, referenceToScreen, referenceToVariable
			};
		}
	}
}
