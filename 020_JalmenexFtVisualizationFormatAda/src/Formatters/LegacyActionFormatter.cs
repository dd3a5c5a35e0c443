/*
 * Turns a button action into a FormatObject with object type 23 and no child objects. A ShowScreen
 * action becomes a type attribute plus a screen reference. Each other accepted action type becomes
 * a mapped action-type byte plus a variable reference. The manager supplies the ushort ids of the
 * referenced screens and variables. The id generator supplies the object's own id.
 */
using System;
using System.Collections.Generic;
using Jalmenex.FtVisualizationFormatAdapter.Interfaces;
using Jalmenex.GraphicInterfaces;
using JalmenexFormatTreePacker;

namespace Jalmenex.FtVisualizationFormatAdapter.Formatters
{
	/// <summary>
	/// Форматтер прежних действий кнопок.
	/// Функционально отделен от основного, ввиду кардинально разного формата объекта.
	/// </summary>
	internal class LegacyActionFormatter : IObjectFormatter<IAction>
	{
		// Константы.
		public const int ActionTypeAttributeId = 1;
		public const int ActionTypeId = 23;

		// Поля.
		private readonly IIdGenerator _idGenerator;
		private readonly ICommonVisualizationEntitiesManager _manager;


		// Конструкторы.
		public LegacyActionFormatter(IIdGenerator idGenerator,
			ICommonVisualizationEntitiesManager manager)
		{
			_idGenerator = idGenerator ?? throw new ArgumentNullException(nameof(idGenerator));
			_manager = manager ?? throw new ArgumentNullException(nameof(manager));
    }


		// Методы.
		public FormatObject MakeFormattedObject(IAction valueToFormat)
		{
			var action = valueToFormat ?? throw new ArgumentNullException(nameof(valueToFormat));

			List<FormatAttribute> attributes;
			// ShowScreen takes the screen path; every other type goes to the variable path, which
			// throws ArgumentException unless the type is accepted there.
			if (action.Type == ActionType.ShowScreen)
				attributes = CreateScreenAttributes(action.TargetId);
			else
				attributes = CreateVariableAttributes(action.TargetId, action.Type);

			// Each call draws one new 16-bit id from the generator, so formatting the same action
			// twice yields two different object ids.
			return new FormatObject(new List<FormatObject>(), attributes, 
				(byte)ActionTypeId, _idGenerator.GetUInt16Id());
		}

		private List<FormatAttribute> CreateScreenAttributes(Guid targetId)
		{
			ushort sid = _manager.GetScreenId(targetId);
			FormatAttribute type = CreateTypeAttribute((byte)ActionType.ShowScreen);
			FormatAttribute screenReference = CreateReferenceAttribute(sid, (int)FormatReferenceType.Screen);
			return new List<FormatAttribute>()
			{
				type,
				screenReference,
			};
		}

		private List<FormatAttribute> CreateVariableAttributes(Guid targetId, ActionType type)
		{
			byte GetActionTypeByte()
			{
				int action;
				switch (type)
				{
					case ActionType.SetVariableBase:
						action = ((int)FormatActionType.SetVariableBase);
						break;
					case ActionType.SetVariablePoint:
						action = ((int)FormatActionType.SetVariablePoint);
						break;
					case ActionType.DecV:
						action = ((int)FormatActionType.DecV);
						break;
					case ActionType.IncV:
						action = ((int)FormatActionType.IncV);
						break;
					default:
						throw new ArgumentException(type.ToString());
				}
				return (byte)action;
			}
			
			// HasFlag passes only when every bit of type is also set in SetVariable, so types
			// outside that flag set are rejected before any id lookup.
			if (!ActionType.SetVariable.HasFlag(type))
				throw new ArgumentException(type.ToString());
			ushort sid = _manager.GetVariableId(targetId);
			// A type that passes the flag check but is none of the four mapped cases still throws
			// here.
			FormatAttribute actionType = CreateTypeAttribute(GetActionTypeByte());
			FormatAttribute screenReference = CreateReferenceAttribute(sid, (int)FormatReferenceType.Variable);
			return new List<FormatAttribute>()
			{
				actionType,
				screenReference,
			};
		}

		private static FormatAttribute CreateTypeAttribute(byte actionTypeValue)
		{
			const int actionTypeId = (int) AttributeIdOfActionFormat.Action;
			// The value 8 is 1 << 3, the same layout CreateReferenceAttribute builds from refType
			// << 3, ORed with the binary code for byte.
			int aValueType = 8 |
						(int)AttributeFormatter.GetValueTypeBinary(typeof(byte));
			return new FormatAttribute(
				(byte)actionTypeId,
				(byte)aValueType,
				new byte[] { actionTypeValue });
		}

		private static FormatAttribute CreateReferenceAttribute(ushort vid, int refType)
		{
			// For example, refType 2 gives 16, ORed with the binary code for ushort.
			int aValueType = (refType << 3) |
						AttributeFormatter.GetValueTypeBinary(typeof(ushort));
			return new FormatAttribute(
				(byte)AttributeIdOfActionFormat.ObjectReference,
				(byte)aValueType,
				BitConverter.GetBytes(vid));
		}
	}
}
