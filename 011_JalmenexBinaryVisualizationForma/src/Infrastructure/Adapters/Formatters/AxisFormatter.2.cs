/*
 * Encodes one axis as a leaf format object with type code 244 whose attributes carry its font
 * size, color, thickness, minor tick visibility, visibility and axis type, plus maximum and
 * minimum for value axes. Each attribute pairs a numeric attribute id with one descriptor byte
 * built from the value type. Its bytes come from the injected converter table keyed by CLR type,
 * called with a null manager. Output order is ids 1, 2, 3, 4, 7, 8, then 6 and 5 for value axes.
 */
using System;
using System.Collections.Generic;
using Jalmenex.BinaryVisualizationFormat.Domain;
using JalmenexFormatTreePacker;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    internal sealed class AxisFormatter : IObjectFormatter<IAxis>
    {
        private readonly IIdGenerator _generator;
        /// <summary>
        /// Each entry turns a boxed value into encoded bytes; the indexer throws
        /// KeyNotFoundException when byte, uint or float has no entry.
        /// </summary>
        private readonly Dictionary<Type, Func<object, ICommonVisualizationEntitiesManager, byte[]>> _typeConverters;

        public AxisFormatter
        (
            IIdGenerator generator,
            Dictionary<Type, Func<object, ICommonVisualizationEntitiesManager, byte[]>> typeConverters
        )
        {
            _generator = generator;
            _typeConverters = typeConverters;
        }
        
        public FormatObject MakeFormattedObject(IAxis valueToFormat)
        {
            // The property value is passed boxed as object, so the byte converter alone decides
            // how it becomes bytes.
            var formattedAxisFontSize = new FormatAttribute
            (
                1,
                AttributeFormatter.ValueTypeAndAttributeToSingleByte
                (
                    1, 
                    AttributeFormatter.GetValueTypeBinary(typeof(byte))
                ),
                _typeConverters[typeof(byte)]
                    .Invoke
                    (
                        valueToFormat.FontSizeValue,
                        null
                    )
            );
            // Casting Color to uint makes the boxed value match the uint converter that is looked
            // up for it.
            var formattedAxisColor = new FormatAttribute
            (
                2,
                AttributeFormatter.ValueTypeAndAttributeToSingleByte
                (
                    1, 
                    AttributeFormatter.GetValueTypeBinary(typeof(uint))
                ),
                _typeConverters[typeof(uint)]
                    .Invoke
                    (
                        (uint) valueToFormat.Color,
                        null
                    )
            );
            var formattedAxisThickness = new FormatAttribute
            (
                3,
                AttributeFormatter.ValueTypeAndAttributeToSingleByte
                (
                    1,
                    AttributeFormatter.GetValueTypeBinary(typeof(byte))
                ),
                _typeConverters[typeof(byte)]
                    .Invoke
                    (
                        valueToFormat.ThicknessValue,
                        null
                    )
            );
            var formattedAxisMinorTicksVisibility = new FormatAttribute
            (
                4,
                AttributeFormatter.ValueTypeAndAttributeToSingleByte
                (
                    1,
                    AttributeFormatter.GetValueTypeBinary(typeof(byte))
                ),
                _typeConverters[typeof(byte)]
                    .Invoke
                    (
                        valueToFormat.AreMinorTicksVisible,
                        null
                    )
            );
            var formattedAxisVisibility = new FormatAttribute
            (
                7,
                AttributeFormatter.ValueTypeAndAttributeToSingleByte
                (
                    1,
                    AttributeFormatter.GetValueTypeBinary(typeof(byte))
                ),
                _typeConverters[typeof(byte)]
                    .Invoke
                    (
                        valueToFormat.IsVisible,
                        null
                    )
            );
            // The axis type goes through GetAxisTypeValue first, so this attribute holds 0, 1 or 2
            // rather than the enum value.
            var formattedAxisType = new FormatAttribute
            (
                8,
                AttributeFormatter.ValueTypeAndAttributeToSingleByte
                (
                    1,
                    AttributeFormatter.GetValueTypeBinary(typeof(byte))
                ),
                _typeConverters[typeof(byte)]
                    .Invoke
                    (
                        GetAxisTypeValue(valueToFormat.AxisType),
                        null
                    )
            );

            var attributes = new List<FormatAttribute>
            {
                formattedAxisFontSize,
                formattedAxisColor,
                formattedAxisThickness,
                formattedAxisMinorTicksVisibility,
                formattedAxisVisibility,
                formattedAxisType
            };
            // AddRange enumerates the iterator here, so an unsupported axis type throws
            // ArgumentOutOfRangeException at this point, before an instance id is drawn.
            attributes.AddRange(CreateMinMaxAttributes(valueToFormat));

            // The axis has no children, and its id is drawn only after every attribute, including
            // maximum and minimum, has been built.
            return new FormatObject
            (
                new List<FormatObject>(),
                attributes,
                244,
                _generator.GetNextId()
            );
        }

        /// <summary>
        /// Yields nothing for time axes and two float attributes for value axes, maximum (id 6)
        /// before minimum (id 5). Because it is an iterator, none of this runs until the caller
        /// enumerates it.
        /// </summary>
        private IEnumerable<FormatAttribute> CreateMinMaxAttributes(IAxis axis)
        {
            switch (axis.AxisType)
            {
                case AxisType.Time:
                {
                    yield break;
                }
                case AxisType.Value:
                {
                    // The float casts make each boxed value match the float converter that is
                    // looked up.
                    yield return new FormatAttribute
                    (
                        6,
                        AttributeFormatter.ValueTypeAndAttributeToSingleByte
                        (
                            1,
                            AttributeFormatter.GetValueTypeBinary(typeof(float))
                        ),
                        _typeConverters[typeof(float)]
                            .Invoke
                            (
                                (float) axis.MaxValue,
                                null
                            )
                    );

                    yield return new FormatAttribute
                    (
                        5,
                        AttributeFormatter.ValueTypeAndAttributeToSingleByte
                        (
                            1,
                            AttributeFormatter.GetValueTypeBinary(typeof(float))
                        ),
                        _typeConverters[typeof(float)]
                            .Invoke
                            (
                                (float) axis.MinValue,
                                null
                            )
                    );
                }
                    break;
                default:
                    // Any other axis type stops formatting with an exception raised while the
                    // caller enumerates the sequence.
                    throw new System.ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Maps the axis type to the byte written in attribute 8: Time gives 0, Value gives 1 and
        /// any other value gives 2.
        /// </summary>
        private static byte GetAxisTypeValue(AxisType type)
        {
            switch (type)
            {
                case AxisType.Time:
                    return 0;
                case AxisType.Value:
                    return 1;
                default:
                    return 2;
            }
        }
    }
}
