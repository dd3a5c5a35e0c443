/*
 * Groups the transitions of one screen into a single FormatObject. Each transition is formatted by
 * the injected transition formatter in input order, and the group carries one action-type
 * attribute with value 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.GraphicInterfaces;
using JalmenexFormatTreePacker;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    internal class ScreenTransitionsFormatter : IObjectFormatter<IEnumerable<ITransitionByVariable>>
    {
        private const byte ActionTypeAttributeId = 1;
        private const byte ScreenTransitionsGroupTypeValue = 0;
        private readonly IIdGenerator _idGenerator;
        private readonly IObjectFormatter<ITransitionByVariable> _transitionFormatter;
        /// <summary>
        /// Selects the group's object type id; it defaults to 1 when not given.
        /// </summary>
        private readonly int _formatVersion;

        /// <summary>
        /// Initialize a new <see cref="ScreenTransitionsFormatter"/> instance.
        /// </summary>
        public ScreenTransitionsFormatter(IIdGenerator idGenerator,
            IObjectFormatter<ITransitionByVariable> transitionFormatter,
            int formatVersion = 1)
        {
            _idGenerator = idGenerator ?? throw new ArgumentNullException(nameof(idGenerator));
            _transitionFormatter =
                transitionFormatter ?? throw new ArgumentNullException(nameof(transitionFormatter));
            _formatVersion = formatVersion;
        }

        /// <inheritdoc />
        public FormatObject MakeFormattedObject(IEnumerable<ITransitionByVariable> valueToFormat)
        {
            // Children are formatted first, so their ids are drawn before the group's. An empty
            // input still yields a group that has its attribute and an id.
            List<FormatObject> transitionObjects =
                valueToFormat.Select(_transitionFormatter.MakeFormattedObject).ToList();

            List<FormatAttribute> attributes = new List<FormatAttribute>
            {
                new FormatAttribute(ActionTypeAttributeId,
                    AttributeFormatter.ValueTypeAndAttributeToSingleByte(1,
                        AttributeFormatter.GetValueTypeBinary(typeof(byte))),
                    new byte[]
                        { ScreenTransitionsGroupTypeValue })
            };

            // Version 1 uses type 23, the same type id ScreenTransitionFormatter gives single
            // transitions; any other version, for example 2, uses 252.
            var objectTypeId = _formatVersion == 1 ? (byte)23 : (byte)252;

            return new FormatObject(transitionObjects,
                attributes,
                objectTypeId,
                _idGenerator.GetNextId());
        }
    }
}
