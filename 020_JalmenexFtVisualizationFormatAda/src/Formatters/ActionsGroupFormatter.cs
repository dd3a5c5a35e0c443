/*
 * Turns one action group into a node whose children are its actions, each built by the injected
 * action formatter and ordered by descending action Type. The node carries a single attribute. It
 * gets a fresh instance id from the id generator on every call, so formatting the same group twice
 * yields two ids. The type id depends on the format version given at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.FtVisualizationFormatAdapter.Interfaces;
using Jalmenex.GraphicInterfaces;
using JalmenexFormatTreePacker;

namespace Jalmenex.FtVisualizationFormatAdapter.Formatters
{
    /// <summary>
    /// Предназначен для преобразования группы действий в бинарный вид согласно семейства целевых устройств.
    /// </summary>
    internal class ActionsGroupFormatter : IObjectFormatter<IActionGroup>
    {
        private const byte ActionGroupTypeId = 0xFC;
        private const int _actionListType = 0;

        private readonly IObjectFormatter<IAction> _actionFormatter;
        private readonly IIdGenerator _idGenerator;
        private readonly int _formatVersion;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ActionsGroupFormatter"/>.
        /// </summary>
        public ActionsGroupFormatter(IObjectFormatter<IAction> actionFormatter, IIdGenerator idGenerator, int formatVersion = 1)
        {
            _actionFormatter = actionFormatter ?? throw new ArgumentNullException(nameof(actionFormatter));
            _idGenerator = idGenerator ?? throw new ArgumentNullException(nameof(idGenerator));
            _formatVersion = formatVersion;
        }

        public FormatObject MakeFormattedObject(IActionGroup valueToFormat)
        {
            // A null group throws before any action is formatted. ToList runs the action formatter
            // on every action right away, in the sorted order.
            var childFormatObjects = (valueToFormat ?? throw new ArgumentNullException(nameof(valueToFormat))).Actions
                .OrderByDescending(a => a.Type).Select(_actionFormatter.MakeFormattedObject).ToList();

            // The attribute has id 1, is typed as a byte, and holds a one-byte value left at its
            // default zero.
            var listTypeFormatByte = AttributeFormatter.ValueTypeAndAttributeToSingleByte(1, AttributeFormatter.GetValueTypeBinary(typeof(byte)));
            var attributes = new FormatAttribute(1, listTypeFormatByte, new byte[1]);

			// Version 1, the default, yields 23; any other version yields ActionGroupTypeId, 0xFC.
			var typeId = _formatVersion == 1 ? (byte)23 : (byte)ActionGroupTypeId;
            return new FormatObject(
               childFormatObjects,
               new List<FormatAttribute> { attributes },
               typeId,
               _idGenerator.GetUInt16Id());
        }
    }
}
