/*
 * Encodes one axis as a node with attributes and no children: six fixed attributes, then a maximum
 * and a minimum only for stepped axes. Each attribute pairs an axis attribute id with a one-byte
 * descriptor, which packs the constant-value attribute kind with the value's type code, and
 * carries the bytes from the converter registered for that CLR type. Converters are looked up by
 * exact type, so a missing byte, uint or float entry throws KeyNotFoundException.
 */
using JalmenexFormatTreePacker;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.BinaryVisualizationFormat.Domain.Constants;
using Jalmenex.GraphicInterfaces;
using System;
using System.Collections.Generic;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    internal sealed class AxisFormatter : IObjectFormatter<IAxis>
    {
        private readonly IIdGenerator _generator;
        /// <summary>
        /// Converters keyed by CLR type; each takes the value boxed as object plus an entities
        /// manager, which this class always passes as null, and returns the encoded bytes.
        /// </summary>
        private readonly Dictionary<Type, Func<object, ICommonVisualizationEntitiesManager, byte[]>> _typeConverters;
        
        public AxisFormatter(
            IIdGenerator generator,
            Dictionary<Type, Func<object, ICommonVisualizationEntitiesManager, byte[]>> typeConverters)
        {
            _generator = generator;
            _typeConverters = typeConverters;
        }
        
        public FormatObject MakeFormattedObject(IAxis valueToFormat)
        {
            var fontSizeAttribute = new FormatAttribute(
                AxisAttributeId.FontSize,
                AttributeFormatter.ValueTypeAndAttributeToSingleByte(
                    AttributeFormatter.ConstantValueAttributeType,
                    AttributeFormatter.GetValueTypeBinary(typeof(byte))), 
                _typeConverters[typeof(byte)](valueToFormat.FontSizeValue, null));

            // Color is cast to uint before boxing, so the uint converter receives a uint rather
            // than the property's own type.
            var colorAttribute = new FormatAttribute(
                AxisAttributeId.Color,
                AttributeFormatter.ValueTypeAndAttributeToSingleByte(
                    AttributeFormatter.ConstantValueAttributeType,
                    AttributeFormatter.GetValueTypeBinary(typeof(uint))), 
                _typeConverters[typeof(uint)]((uint) valueToFormat.Color, null));
            
            var thicknessAttribute = new FormatAttribute(
                AxisAttributeId.Thickness,
                AttributeFormatter.ValueTypeAndAttributeToSingleByte(
                    AttributeFormatter.ConstantValueAttributeType,
                    AttributeFormatter.GetValueTypeBinary(typeof(byte))), 
                _typeConverters[typeof(byte)](valueToFormat.ThicknessValue, null));
            
            var areMinorTicksVisibleAttribute = new FormatAttribute(
                AxisAttributeId.MinorTicksVisibility,
                AttributeFormatter.ValueTypeAndAttributeToSingleByte(
                    AttributeFormatter.ConstantValueAttributeType,
                    AttributeFormatter.GetValueTypeBinary(typeof(byte))), 
                _typeConverters[typeof(byte)](valueToFormat.AreMinorTicksVisible, null));
            
            var isVisibleAttribute = new FormatAttribute(
                AxisAttributeId.Visibility,
                AttributeFormatter.ValueTypeAndAttributeToSingleByte(
                    AttributeFormatter.ConstantValueAttributeType,
                    AttributeFormatter.GetValueTypeBinary(typeof(byte))), 
                _typeConverters[typeof(byte)](valueToFormat.IsVisible, null));
            
            // The enum is first mapped to a byte code by GetAxisTypeValue, so Normal is written as
            // 0 and Stepped as 1.
            var axisTypeAttribute = new FormatAttribute(
                AxisAttributeId.AxisType,
                AttributeFormatter.ValueTypeAndAttributeToSingleByte(
                    AttributeFormatter.ConstantValueAttributeType,
                    AttributeFormatter.GetValueTypeBinary(typeof(byte))), 
                _typeConverters[typeof(byte)](GetAxisTypeValue(valueToFormat.AxisType), null));
            
            // The attribute order is fixed here and by the AddRange below: font size, color,
            // thickness, minor ticks, visibility, axis type, then any max and min.
            var attributes = new List<FormatAttribute>
            {
                fontSizeAttribute,
                colorAttribute,
                thicknessAttribute,
                areMinorTicksVisibleAttribute,
                isVisibleAttribute,
                axisTypeAttribute
            };
            
            // AddRange enumerates the iterator, so an unsupported axis type throws here, before
            // the node is built or an id is taken from the generator.
            attributes.AddRange(CreateMinMaxAttributes(valueToFormat));
            
            return new FormatObject(
                new List<FormatObject>(),
                attributes,
                VisualObjectTypeId.Axis,
                _generator.GetNextId());
        }

        /// <summary>
        /// Lazy iterator that picks the extra attributes by axis type: none for Normal, two for
        /// Stepped.
        /// </summary>
        private IEnumerable<FormatAttribute> CreateMinMaxAttributes(IAxis axis)
        {
            switch (axis.AxisType)
            {
                case AxisType.Normal:
                    yield break;
                    
                // The maximum comes before the minimum; both are cast to float and encoded with
                // the float converter.
                case AxisType.Stepped:
                    yield return new FormatAttribute(
                        AxisAttributeId.MaxValue,
                        AttributeFormatter.ValueTypeAndAttributeToSingleByte(
                            AttributeFormatter.ConstantValueAttributeType,
                            AttributeFormatter.GetValueTypeBinary(typeof(float))),
                        _typeConverters[typeof(float)]((float) axis.MaxValue, null));

                    yield return new FormatAttribute(
                        AxisAttributeId.MinValue,
                        AttributeFormatter.ValueTypeAndAttributeToSingleByte(
                            AttributeFormatter.ConstantValueAttributeType,
                            AttributeFormatter.GetValueTypeBinary(typeof(float))),
                        _typeConverters[typeof(float)]((float) axis.MinValue, null));
                    
                    break;
                
                // Any axis type other than Normal or Stepped ends here with
                // ArgumentOutOfRangeException.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        
        /// <summary>
        /// Maps Normal to 0, Stepped to 1 and every other value to 2; because
        /// CreateMinMaxAttributes throws for those other values, a finished axis node only ever
        /// carries 0 or 1.
        /// </summary>
        private static byte GetAxisTypeValue(AxisType type)
        {
            switch (type)
            {
                case AxisType.Normal:
                    return 0;
                        
                case AxisType.Stepped:
                    return 1;
                        
                default:
                    return 2; 
            }
        }
    }
}
