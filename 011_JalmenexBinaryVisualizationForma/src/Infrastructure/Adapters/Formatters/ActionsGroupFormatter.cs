/*
 * Formats one IActionGroup as a FormatObject whose children are its actions, each built by the
 * injected action formatter, plus a single list-type attribute with value 0. Format version 1 tags
 * the group with the Action type id; any other version uses GroupActions.
 */
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.BinaryVisualizationFormat.Domain.Constants;
using Jalmenex.GraphicInterfaces;
using System;
using System.Linq;
using JalmenexFormatTreePacker;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    class ActionsGroupFormatter : IObjectFormatter<IActionGroup>
    {
        private const int ActionListType = 0;
        private readonly IObjectFormatter<IAction> _actionFormatter;
        private readonly IIdGenerator _idGenerator;
        private readonly int _formatVersion;

        public ActionsGroupFormatter(IObjectFormatter<IAction> actionFormatter, IIdGenerator idGenerator, int formatVersion = 1)
        {
            _actionFormatter = actionFormatter ?? throw new ArgumentNullException(nameof(actionFormatter));
            _idGenerator = idGenerator ?? throw new ArgumentNullException(nameof(idGenerator));
            _formatVersion = formatVersion;
        }

        #region Implementation of IVisualizationObjectFormatter<out IFormatObject,in IActionGroup>

        public FormatObject MakeFormattedObject(IActionGroup valueToFormat)
        {
            // Actions are sorted by descending ActionType value, and the sort is stable, so
            // actions of equal type keep their order in the group. ToList runs every child
            // formatter before the group's own id is drawn, so the children take their generator
            // ids first.
            var childs = (valueToFormat ?? throw new ArgumentNullException(nameof(valueToFormat)))
                .Actions.OrderByDescending(a => a.Type).Select(_actionFormatter.MakeFormattedObject).ToList();

            // This is the same byte 25 (mask 3 << 3 | 1) as ActionFormatter's type attribute.
            byte valueTypeByte = AttributeFormatter.ValueTypeAndAttributeToSingleByte(ActionFormatter.ActionTypeAttribute, AttributeFormatter.GetValueTypeBinary(typeof(byte)));
            var attrFormat = new FormatAttribute(ActionFormatter.ActionTypeAttribute, valueTypeByte, new byte[] { ActionListType });
            byte objectType = _formatVersion == 1 ? VisualObjectTypeId.Action : VisualObjectTypeId.GroupActions;
            return new FormatObject(childs, new[] { attrFormat }.ToList(), objectType, _idGenerator.GetNextId());
        }

        #endregion
    }
}
