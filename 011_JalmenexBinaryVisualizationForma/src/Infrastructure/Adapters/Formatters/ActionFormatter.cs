/*
 * Turns one IAction into a leaf FormatObject of type Action that carries two attributes: a
 * one-byte action-type attribute and a reference to the action's target. Screen actions reference
 * a screen id and variable actions a variable id, both looked up by the action's Guid in the
 * shared entities manager, so those targets must already be known to the manager. Each call draws
 * one new instance id from the generator.
 */
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.BinaryVisualizationFormat.Domain.Constants;
using Jalmenex.GraphicInterfaces;
using System;
using System.Collections.Generic;
using JalmenexFormatTreePacker;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    class ActionFormatter : IObjectFormatter<IAction>
    {
        /// <summary>
        /// Attribute keys inside the Action object; ActionsGroupFormatter also uses
        /// ActionTypeAttribute as the key of its list-type attribute.
        /// </summary>
        public const int ActionTypeAttribute = 1;
        const int ActionScreenAttribute = 2;
        const int ActionVariableAttribute = 3;

        private readonly IIdGenerator _idGenerator;
        private readonly ICommonVisualizationEntitiesManager _manager;

        public ActionFormatter(IIdGenerator idGenerator, ICommonVisualizationEntitiesManager manager)
        {
            _idGenerator = idGenerator ?? throw new ArgumentNullException(nameof(idGenerator));
            _manager = manager ?? throw new ArgumentNullException(nameof(manager));
        }

        #region Implementation of IVisualizationObjectFormatter<out IFormatObject,in IAction>

        public FormatObject MakeFormattedObject(IAction valueToFormat)
        {
            var target = valueToFormat ?? throw new ArgumentNullException(nameof(valueToFormat));
            // Screen is handled separately; every other type must be one of the four variable
            // operations, or CreateVariableAttributes throws.
            var attributes = target.Type == ActionType.Screen ? 
                CreateScreenAttributes(target.TargetId) : 
                CreateVariableAttributes(target.TargetId, target.Type);

            return new FormatObject(new List<FormatObject>(), attributes, VisualObjectTypeId.Action, _idGenerator.GetNextId());
        }

        #endregion

        List<FormatAttribute> CreateScreenAttributes(Guid targetId)
        {
            byte[] targetIdByte = BitConverter.GetBytes(_manager.GetScreenId(targetId));
            var typeAttr = CreateTypeAttribute(ActionTypeAttribute);
            // Screen targets are tagged with VidReferenceType (35) and variable targets below with
            // VariableReferenceType (34); BitConverter writes the id bytes in machine byte order.
            var screenAttr = new FormatAttribute(ActionScreenAttribute, AttributeFormatter.VidReferenceType, targetIdByte);

            return new List<FormatAttribute>() { typeAttr, screenAttr };
        }

        List<FormatAttribute> CreateVariableAttributes(Guid targetId, ActionType type)
        {
            // The combined mask rejects any type with bits outside the four variable operations; a
            // value that passes without equalling one of them exactly still reaches the default
            // throw in GetActionTypeByte.
            if (!(ActionType.BitReset | ActionType.BitSet | ActionType.Plus | ActionType.Minus).HasFlag(type))
                throw new ArgumentException(type.ToString());

            byte[] targetIdByte = BitConverter.GetBytes(_manager.GetVariableId(targetId));
            var typeAttr = CreateTypeAttribute(GetActionTypeByte());
            var variableAttr = new FormatAttribute(ActionVariableAttribute, AttributeFormatter.VariableReferenceType, targetIdByte);

            return new List<FormatAttribute>() { typeAttr, variableAttr };

            // Local function that captures type and maps each variable operation to the byte
            // stored in the type attribute, e.g. Plus becomes 2.
            byte GetActionTypeByte()
            {
                switch (type)
                {
                    case ActionType.BitReset:
                        return 4;
                    case ActionType.BitSet:
                        return 3;
                    case ActionType.Plus:
                        return 2;
                    case ActionType.Minus:
                        return 5;
                    default:
                        throw new ArgumentException(type.ToString());
                }
            }
        }

        private static FormatAttribute CreateTypeAttribute(byte actionTypeValue)
        {
            // The value-type byte here is 25: the byte mask 3 shifted left by 3 gives 24, which is
            // then or-ed with ActionTypeAttribute 1.
            byte valueType = AttributeFormatter.ValueTypeAndAttributeToSingleByte(ActionTypeAttribute, AttributeFormatter.GetValueTypeBinary(typeof(byte)));
            return new FormatAttribute(ActionTypeAttribute, valueType, new byte[] { actionTypeValue });
        }
    }
}
